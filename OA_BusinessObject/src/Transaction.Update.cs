/*
 * Loads, saves and deletes an accounting transaction together with its entry rows, and keeps the
 * header row in DataTable_ in step with the entries held in EntriesListView. Duplicate and Delete
 * first load a stored transaction through GetProperties. Update and Delete then run the same
 * pipeline: permission checks, preparing the audit statement, one database transaction around
 * SaveOneToManyDataToDatabase, the post-save stages, a budget check, and finally commit or
 * rollback. SetProperties copies the instance fields into the header row just before saving. The
 * Add*Ids helpers build comma-separated id lists that are kept in instance fields.
 */
using System;
using System.Data;
using GalmeBex;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        // ''' <summary>
        // ''' Blanking the current trasaction.
        // ''' </summary>
        // ''' <param name="pActiveDataBase"></param>
        // ''' <returns></returns>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetNullValues = true)
        {
            // The database and id must be set before GetProperties, because it reads the source
            // transaction and its entries using them.
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // The transaction is loaded as if for an update. If loading fails, the instance may be
            // partly filled, and false is returned at once.
            if (GetProperties(ActionTypeENUM.ActionType_Update, true, true, false, true) == false)
            {
                return false;
            }

            // Clearing the id, type and documental confirmation and switching to Insert means a
            // later Update writes a new transaction and does not overwrite the source.
            _ID = 0;
            _OA_TransactionTypesID = 0;
            _TransactionType = "";
            _TransactionTypeGUID = "";
            _TransactionDocumentalConfirm = false;
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            if (SetNullValues == true)
            {
                // On the compact edition the local clock is used. Otherwise the server time comes
                // from GETDATE(), and the local clock is used again if the query or the parse
                // throws.
                if (ActiveDatabase.isDBCompactEdition == true)
                {
                    _TransactionDate = System.DateTime.Now;
                }
                else
                {
                    try
                    {
                        _TransactionDate = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                    }
                    catch
                    {
                        _TransactionDate = System.DateTime.Now;
                    }
                }
                // Each entry loses its stored id and all four quantity and amount columns are set
                // to zero, so only accounts and the other columns carry over into the copy.
                foreach (DataRow entries_DR in EntriesListView.Rows)
                {
                    entries_DR["OA_EntriesID"] = System.DBNull.Value;
                    entries_DR["Debit quantity"] = 0;
                    entries_DR["Credit quantity"] = 0;
                    entries_DR["Debit amount"] = 0;
                    entries_DR["Credit amount"] = 0;
                }

                // The boolean result is not checked, so Duplicate still returns true even if this
                // balance correction or check reports a problem.
                CorrectDisbalanceAndCheckProperties(true);

                // Marks the zeroed rows as unchanged, so the reset values become the rows' current
                // and original state.
                EntriesListView.AcceptChanges();
            }
            else
            {
                // Without null values the quantities and amounts are kept, and only the stored
                // entry ids are cleared so the rows no longer point at the source entries.
                foreach (DataRow entries_DR in EntriesListView.Rows)
                {
                    entries_DR["OA_EntriesID"] = System.DBNull.Value;
                }
            }

            return true;
        }

        /// <summary>
        /// Resets the editable header state to defaults. The date is taken from the server clock in
        /// the same way as in Duplicate, with the local clock as the fallback.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (ActiveDatabase.isDBCompactEdition == true)
            {
                _TransactionDate = System.DateTime.Now;
            }
            else
            {
                try
                {
                    _TransactionDate = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                }
                catch
                {
                    _TransactionDate = System.DateTime.Now;
                }
            }


            // The previous date and delay are set equal to the fresh values, so a new transaction
            // starts with no recorded change against its previous state.
            PreviousTransactionDate = _TransactionDate;
            _TransactionDelay = false;
            PreviousTransactionDelay = false;
            _TransactionDocumentalConfirm = false;
            _TransactionComment = "";
            _TransactionDocumentNumber = "";

            _ContainsManagerialInformation = false;
            Amount = 0;
            OA_CurrenciesID = 0;
            // With auto-fill on, SetProperties takes the amount and currency from the entries
            // instead of from the Amount and OA_CurrenciesID fields reset just above.
            AutoFillAmountAndOA_CurrenciesID = true;

            _PreviouseTransactionHasEntries = false;

            CurrenctManEntryIndexInEntriesList = 0;
        }

        /// <summary>
        /// Writes the instance fields into the single header row DataTable_.Rows[0]. Except on the
        /// early-return path, it ends by calling Fill_EntriesDataTable, so both tables are ready
        /// for saving.
        /// </summary>
        private void SetProperties()
        {
            // For an existing transaction that was already documentally confirmed, only the
            // confirmation flag is written. Returning here also skips LastUpdateDate, Amount,
            // currency, HasEntries and Fill_EntriesDataTable.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (PreviousTransactionDocumentalConfirm == true))
            {
                DataTable_.Rows[0]["DocumentalConfirm"] = _TransactionDocumentalConfirm;
                return;
            }
            else
            {
                DataTable_.Rows[0]["IsStartBalance"] = 0;

                DataTable_.Rows[0]["TransactionDate"] = _TransactionDate;
                DataTable_.Rows[0]["Delay"] = _TransactionDelay;
                DataTable_.Rows[0]["DocumentalConfirm"] = _TransactionDocumentalConfirm;
                DataTable_.Rows[0]["Comment"] = _TransactionComment;
                DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
                // A type id of 0 means no type and is stored as DBNull rather than as a zero
                // foreign key.
                if (_OA_TransactionTypesID == 0)
                {
                    DataTable_.Rows[0]["OA_TransactionTypesID"] = System.DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["OA_TransactionTypesID"] = _OA_TransactionTypesID;
                }


                // The owning user and department are set only on insert, so an update never
                // changes who created the transaction.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                    DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
                }
            }


            // When create and update times are tracked, one server time is taken here, with the
            // local clock on compact edition or on error. Otherwise LastUpdateDate is cleared to
            // DBNull.
            if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime == true)
            {
                if (ActiveDatabase.isDBCompactEdition == true)
                {
                    DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                }
                else
                {
                    try
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                    }
                    catch
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                    }
                }
            }
            else
            {
                DataTable_.Rows[0]["LastUpdateDate"] = DBNull.Value;
            }

            // Amount is reset to 0 and currency to DBNull first, so a branch below that sets
            // nothing leaves these defaults. When managerial information is present, Amount is
            // never written by this method.
            if (_ContainsManagerialInformation == false)
            {
                DataTable_.Rows[0]["Amount"] = 0;
            }
            DataTable_.Rows[0]["OA_CurrenciesID"] = System.DBNull.Value;


            if (AutoFillAmountAndOA_CurrenciesID == true)
            {
                // Auto-fill needs more than one entry row and then reads only the first row. For
                // example, a first row with Debit amount 150 and Credit amount 0 gives Amount 150
                // and that row's currency. With zero or one row, the defaults stay.
                if (EntriesListView.Rows.Count > 1)
                {
                    if (_ContainsManagerialInformation == false)
                    {
                        DataTable_.Rows[0]["Amount"] = MyORIS_Tools.GetDoubleValue(EntriesListView.Rows[0]["Debit amount"].ToString()) + MyORIS_Tools.GetDoubleValue(EntriesListView.Rows[0]["Credit amount"].ToString());
                    }
                    DataTable_.Rows[0]["OA_CurrenciesID"] = EntriesListView.Rows[0]["OA_CurrenciesID"];
                }
            }
            else
            {
                if (_ContainsManagerialInformation == false)
                {
                    DataTable_.Rows[0]["Amount"] = Amount;
                }
                // In manual mode, a currency id of 0 is stored as DBNull, just like the
                // transaction type.
                if (OA_CurrenciesID == 0)
                {
                    DataTable_.Rows[0]["OA_CurrenciesID"] = System.DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["OA_CurrenciesID"] = OA_CurrenciesID;
                }
            }


            // CreateDate is copied from LastUpdateDate, so on insert both columns hold the same
            // timestamp from a single clock read.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime == true)
                {
                    DataTable_.Rows[0]["CreateDate"] = DataTable_.Rows[0]["LastUpdateDate"];
                }
                else
                {
                    DataTable_.Rows[0]["CreateDate"] = System.DBNull.Value;
                }
            }

            // HasEntries is true when at least one entry row exists, whether or not its amounts
            // are zero.
            if (EntriesListView.Rows.Count > 0)
            {
                DataTable_.Rows[0]["HasEntries"] = true;
            }
            else
            {
                DataTable_.Rows[0]["HasEntries"] = false;
            }

            // Copies the entries list into EntriesDataTable, the table that Update checks for
            // permission and saves.
            Fill_EntriesDataTable();
        }

        // ''' <summary>
        // ''' Save transaction and associated entries to database.
        // ''' </summary>
        // ''' <returns>True if success or false if failed</returns>
        public bool Update(bool EnableCorrectDisbalance = true, bool ClearEntriesAfterUpdate = true)
        {
            // The limit check runs for every action. The property and balance checks below run
            // only when the transaction is not delayed.
            if (CheckLimits(UpdateAction) == false)
            {
                return false;
            }


            //If Delay = True then no checks is needed
            if (_TransactionDelay == false)
            {
                if (CheckProperties(UpdateAction) == false)
                {
                    return false;
                }

                if (CorrectDisbalanceAndCheckProperties(EnableCorrectDisbalance) == false)
                {
                    return false;
                }
            }

            // This removes the resource rows that are not marked as previous values before
            // CollectIDs gathers ids for the current entries. It dereferences CheckResourceBd_DR
            // without a null check.
            CollectIDClearNewValues();
            CollectIDs(false, TransactionDelay);


            // SetProperties must run before the permission checks, because those checks receive
            // DataTable_ and EntriesDataTable as they will be saved.
            SetProperties();

            //Security section for transaction
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            //Security section for entries
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_TransactionEntries", "OA_Entries", ref MySaveDataToDatabase[2].PermissionWHERE_String, EntriesDataTable) == false)
            {
                return false;
            }

            //'initialize Item for the audit entry
            ActionPreStage(UpdateAction);

            // Slots 8 and 9 of the save list are marked not for update here, while Delete marks
            // them for update.
            MySaveDataToDatabase[8].TableIsNotForUpdate = true;
            MySaveDataToDatabase[9].TableIsNotForUpdate = true;
            // BeginTransaction reports through IsExternalDBTransaction whether a transaction was
            // already open. Commit and rollback get the same flag.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The enum's integer value is passed as the action code, and _ID is passed by
            // reference so the save can report the new id on insert.
            bool IsSaveSuccess = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "TransactionDate", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, (ActionSource == "" ? GetType().Name : ActionSource));

            if (IsSaveSuccess == true)
            {
                // Each stage runs only if everything before it succeeded, so the first failure
                // skips the remaining stages and leads to rollback.
                IsSaveSuccess = PostUpdateActionStageI(UpdateAction);
            }

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = PostUpdateActionStageII(UpdateAction);
            }

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = PostUpdateActionStageIII(UpdateAction);
            }

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = LocalCheckBudgetResource(UpdateAction);
            }

            // On any failure everything is rolled back. An error is logged only when the helper
            // recorded a description, so a rejected budget check without one returns false
            // silently.
            if (IsSaveSuccess == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                if (MyORIS_Tools.ErrorDescription != "")
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription + TransactionMessage(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                }
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The id is read back from the saved header row, which on insert holds the key the
            // database just assigned.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            //Keeps track about when, in the session, the last update was performed. Normally effect information in the ORIS-job.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // A delayed insert does not update the session's last-transaction time.
                if (TransactionDelay == false)
                {
                    ActiveDatabase.TansactionHasBeenPerformed = System.DateTime.Now;
                }
            }
            else
            {
                // An update sets the time when the transaction was not delayed before or is not
                // delayed now, so moving into or out of the delayed state both count.
                if (PreviousTransactionDelay == false | TransactionDelay == false)
                {
                    ActiveDatabase.TansactionHasBeenPerformed = System.DateTime.Now;
                }
            }

            OnAfterTransactionComplete(new AfterTransactionCompleteEventArgs(UpdateAction, _ID));
            // By default both entry tables are emptied after a successful save, so the instance
            // keeps the header but no entries.
            if (ClearEntriesAfterUpdate == true)
            {
                EntriesDataTable.Clear();
                EntriesListView.Clear();
            }
            return true;
        }

        /// <summary>
        /// Returns true when there is nothing to check or when negative budget resources are
        /// allowed. Otherwise every cost centre and budget pair is checked, and a single failure
        /// makes the result false.
        /// </summary>
        private bool LocalCheckBudgetResource(ActionTypeENUM UpdateAction)
        {
            if (CheckResourceBd_DR == null)
            {
                return true;
            }
            if (CheckResourceBd_DR.Rows.Count == 0)
            {
                return true;
            }

            // The setting is read with a default of "False", so without a stored value the budget
            // check is enforced.
            bool AllowNegativeBudgetResources = MyORIS_Tools.GetBooleanValue(MyTools.GetSetting("Accounting entry", "Allow negative budget resources", "False", ActiveDatabase));
            if (AllowNegativeBudgetResources == true)
            {
                return true;
            }

            bool IsSaveSuccess = true;



            DataView MyDataViewCheckResourceBd_DR = new DataView(CheckResourceBd_DR);
            DataTable CostCentreEntryTable = null;
            // Distinct (OA_CostCentreID, OA_BudgetID) pairs are built so that CheckResources runs
            // once for each pair and not once for each row.
            CostCentreEntryTable = MyDataViewCheckResourceBd_DR.ToTable(true, "OA_CostCentreID", "OA_BudgetID");
            string ApprovedBudgets = "";
            foreach (DataRow CostCentreEntry_DR in CostCentreEntryTable.Rows)
            {
                ApprovedBudgets = "";
                DataRow[] CheckedResourceBd_DRArray;
                CheckedResourceBd_DRArray = CheckResourceBd_DR.Select("OA_CostCentreID=" + CostCentreEntry_DR["OA_CostCentreID"] + " AND OA_BudgetID=" + CostCentreEntry_DR["OA_BudgetID"]);
                for (int i = 0; i <= CheckedResourceBd_DRArray.Length - 1; i++)
                {
                    // For the current pair, the approved-budget cost unit ids are joined with
                    // commas. For example, rows with 5 and 7 give "5,7".
                    ApprovedBudgets = ApprovedBudgets + (ApprovedBudgets == "" ? "" : ",") + CheckedResourceBd_DRArray[i]["OA_CostUnitIDApprovedBudget"];
                }
                // The loop does not stop at the first failing pair, so CheckResources runs for
                // every pair before the result is returned.
                if (MyBudgetResults.CheckResources(ActiveDatabase, MyORIS_Tools.GetIntValue(CostCentreEntry_DR["OA_BudgetID"].ToString()), MyORIS_Tools.GetIntValue(CostCentreEntry_DR["OA_CostCentreID"].ToString()), 0, ApprovedBudgets) == false)
                {
                    IsSaveSuccess = false;
                }
            }
            CostCentreEntryTable = null;
            MyDataViewCheckResourceBd_DR = null;

            return IsSaveSuccess;
        }

        /// <summary>
        /// Keeps only the rows flagged IsPreviousValues and drops those added for new values, so
        /// the resource table starts each save from the previous state.
        /// </summary>
        private void CollectIDClearNewValues()
        {
            // After AcceptChanges every row is Unchanged, so Delete below only marks a row instead
            // of removing it at once. Walking the rows from the end keeps the remaining indices
            // valid in either case.
            CheckResourceBd_DR.AcceptChanges();
            for (int i = CheckResourceBd_DR.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetBooleanValue(CheckResourceBd_DR.Rows[i]["IsPreviousValues"].ToString()) == false)
                {
                    CheckResourceBd_DR.Rows[i].Delete();
                }
            }
            // The second AcceptChanges physically removes the rows that were marked deleted.
            CheckResourceBd_DR.AcceptChanges();
        }

        private void ActionPreStage(ActionTypeENUM UpdateAction)
        {
            //Also if there are no entries. The review also handles transactions that are already in the review.
            if (PreviousTransactionDelay == true)
            {
                // No audit statement is prepared when the transaction was delayed before this
                // action. For an insert, no slot is assigned either.
                return;
            }

            // Copies the distinct account, cost centre, stock and reverse-entry combinations of
            // this transaction's stored entries into OA_EntriesAudit. The statement is built from
            // _ID, so it must run after _ID holds the stored transaction id.
            string SQL_SELECT = "INSERT INTO [OA_EntriesAudit] ([OA_AccountsID],[OA_CostCentreID],[OA_TransactionsID],[Stock],[IsReverseEntry])" + "SELECT DISTINCT [OA_AccountsID],[OA_CostCentreID],[OA_TransactionsID],[Stock],[IsReverseEntry] FROM [OA_Entries] " + "" + "WHERE [OA_TransactionsID]=" + _ID;

            // The statement goes into slot 1 for an update and slot 7 for a delete of the save
            // list passed to SaveOneToManyDataToDatabase.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                MySaveDataToDatabase[1].SQL_SELECT_String = SQL_SELECT;
            }

            if (UpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                MySaveDataToDatabase[7].SQL_SELECT_String = SQL_SELECT;
            }
        }

        // ''' <summary>
        // ''' Delete the current transaction.
        // ''' </summary>
        // ''' <returns>True if success or false if failed</returns>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // As in Duplicate, the id and database must be set before the stored transaction is
            // loaded.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // pIgnoreError is passed through to GetProperties, which loads the transaction and its
            // entries for deletion.
            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, false, false, pIgnoreError) == false)
            {
                return false;
            }

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            //Security section for transaction
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            //Security section for entries
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_TransactionEntries", "OA_Entries", ref MySaveDataToDatabase[2].PermissionWHERE_String, EntriesDataTable) == false)
            {
                return false;
            }

            // Unlike Update, the permission checks run before CheckProperties. No limit, balance
            // or delay-based checks are made.
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }

            //'initialize Item for the audit entry
            ActionPreStage(UpdateAction);

            // Slots 8 and 9 take part in a delete, which is the reverse of their setting in
            // Update.
            MySaveDataToDatabase[8].TableIsNotForUpdate = false;
            MySaveDataToDatabase[9].TableIsNotForUpdate = false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The same save helper as in Update is used, with "Comment" instead of
            // "TransactionDate" as the field argument.
            bool IsSaveSuccess = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, (ActionSource == "" ? GetType().Name : ActionSource));

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = PostUpdateActionStageI(UpdateAction);
            }

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = PostUpdateActionStageIII(UpdateAction);
            }

            if (IsSaveSuccess == true)
            {
                IsSaveSuccess = LocalCheckBudgetResource(UpdateAction);
            }

            if (IsSaveSuccess == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                if (MyORIS_Tools.ErrorDescription != "")
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription + TransactionMessage(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "MelroRo", 0);
                }
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            //Keeps track about when, in the session, the last update was performed. Normally effect information in the ORIS-job.
            if (PreviousTransactionDelay == false)
            {
                // A deletion updates the session's last-transaction time only when the transaction
                // was not delayed.
                ActiveDatabase.TansactionHasBeenPerformed = System.DateTime.Now;
            }

            OnAfterTransactionComplete(new AfterTransactionCompleteEventArgs(UpdateAction, _ID));
            return true;
        }

        // ''' <summary>
        // ''' Gets the DataTable for the associated entries.
        // ''' </summary>
        // ''' <returns>DataTable with all entries</returns>
        public DataTable GetDataTableEntries()
        {
            // Returns the live EntriesListView table itself, so changes made by the caller change
            // this transaction's entries.
            return EntriesListView;
        }

        private void AddStockIds(ref DataTable AccountIDs, ref DataTable CostCentreIDs, string CurrAccountID, string CurrCostCentreID)
        {
            // Each id is added once to its lookup table and appended to the matching list with a
            // trailing comma. For example, adding 12 and then 15 gives "12,15,". Empty ids are not
            // filtered out here.
            if (MyORIS_Tools.FindInDataTable(AccountIDs, "IDs", CurrAccountID, 0) == -1)
            {
                AccountIDs.Rows.Add(CurrAccountID);
                OA_AccountsIDForCheckStock = OA_AccountsIDForCheckStock + CurrAccountID + ",";
            }
            if (MyORIS_Tools.FindInDataTable(CostCentreIDs, "IDs", CurrCostCentreID, 0) == -1)
            {
                CostCentreIDs.Rows.Add(CurrCostCentreID);
                OA_CostCentreIDForCheckStock = OA_CostCentreIDForCheckStock + CurrCostCentreID + ",";
            }
        }

        private void AddAccountIds(ref DataTable AccountIDs, string CurrAccountID)
        {
            // Unlike AddStockIds, an empty account id is skipped, and only accounts are collected
            // into the property-check list.
            if (MyORIS_Tools.FindInDataTable(AccountIDs, "IDs", CurrAccountID, 0) == -1 & CurrAccountID != "")
            {
                AccountIDs.Rows.Add(CurrAccountID);
                OA_AccountsIDForCheckProps = OA_AccountsIDForCheckProps + CurrAccountID + ",";
            }
        }

        private bool DetectItemInEntries(ActionTypeENUM pUpdateAction)
        {
            // For insert and delete, this is true only when some entry has an item id and a
            // nonzero debit or credit stock.
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert || pUpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                foreach (DataRow entries_DR in EntriesListView.Rows)
                {
                    if (entries_DR["OA_ItemsID"].ToString() != "")
                    {
                        if (MyORIS_Tools.GetDoubleValue(entries_DR["Debit stock"].ToString()) != 0 || MyORIS_Tools.GetDoubleValue(entries_DR["Credit stock"].ToString()) != 0)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                // Every other action, including update, is always treated as involving items.
                return true;
            }
        }
    }
}
