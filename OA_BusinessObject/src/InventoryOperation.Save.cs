/*
 * Creates, saves and deletes inventory-operation documents, each stored as a header row that
 * shares its ID with an accounting transaction held in BOTransaction, plus item rows in
 * OA_ManagerialEntries. PrepareNewProperties fills the six-slot MySaveDataToDatabase descriptor
 * array and loads the matching tables into WorkingDataTable, and FillAccountsProps resolves the
 * configured account codes to IDs. Update and RealDelete then use the same slots and tables:
 * permission checks come first, then, inside one database transaction, fixed-asset close dates are
 * reopened, the transaction is written or deleted, the descriptors are saved, and assets are
 * closed again. Any failure after the transaction begins rolls it back and returns false.
 */
using Microsoft.CSharp;
using OA_BusinessObject;
using GalmeBex;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

namespace OA_BusinessObject
{
    public partial class InventoryOperation : IDisposable
    {
        /// <summary>
        /// Resets this object for a new document. It opens a new BOTransaction, numbers the
        /// document, and loads empty working tables plus parameters and options through the
        /// descriptor slots. It returns false if the read fails or FillAccountsProps fails. The
        /// GetByID argument is not read here.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            BOTransaction.AddNew(ActiveDatabase, false);

            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            // Must follow ClearPublicVariables and use _DocumentDate, because the number is the
            // next free one within that date's calendar year.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // Slot 0 is the document header, saved through SQLSelectForUpdate and checked for
            // permissions against ViewName.
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // Slots 0 to 2 filter on an ID of 0 instead of an existing record's ID.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slot 1 is the item view the user edits; it is read-only, while slot 2 is the
            // writable OA_ManagerialEntries table whose permissions are checked against that view.
            MySaveDataToDatabase[1].TableName = "ViewOA_InventoryOperationItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_InventoryOperationItems";

            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // Slot 4 has no table name, only a select of key/value pairs under the 'Inventory
            // operations' options section; FillAccountsProps reads this result.
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString]" +
                        " FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] " + 
                        "WHERE [B].[SectionName]='Inventory operations'"; 
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            // Slot 5 repeats slot 3's query; its first row supplies the register currency below.
            MySaveDataToDatabase[5].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[5].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[5].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            // The index order of WorkingDataTable follows the slot order above, so changing a
            // slot's position also changes these assignments.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            // Edits made to ItemsView are routed to this object's handlers from here on; the
            // handlers are attached again each time this method runs.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // Defaults come only when the parameters row exists. Slot 5 has the same filter as
            // slot 3, so its first row is read under the same check.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();

                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[5].Rows[0]["Register currency"].ToString();
                // A new document starts in the register currency, so its rate is 1.
                _Rate = 1;

                Supplier = WorkingDataTable[3].Rows[0]["Owner name"].ToString();
            }

            if (!FillAccountsProps(WorkingDataTable[4], false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted N'...' SQL literal, and
        /// turns null into an empty string. For example, O'Brien becomes O''Brien.
        /// </summary>
        private static string EscapeSqlText(string Value)
        {
            return Value == null ? "" : Value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the account option codes and the profit tax rate from ParDT, then looks up every
        /// code's OA_AccountsID in one query. An empty ParDT is an error (51208). With OmmitAccount
        /// true, nothing is read, no query runs, and the method returns true after the loop.
        /// </summary>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            // Each row is one option. A key that appears more than once keeps its last value, and
            // keys that match none of the names below are ignored.
            foreach (DataRow Dr0 in ParDT.Rows)
            {
                if (!OmmitAccount)
                {
                    Dr0["KeyName"].ToString();
                    // Key names must match exactly, including case and any trailing spaces, or the
                    // field is not set.
                    if (Dr0["KeyName"].ToString() == "Responsible person parent account")
                    {
                        _ParentForResponsiblePerson = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Incomes account for supply")
                    {
                        _IncomesAccountForSupply = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Non-operating profit account")
                    {
                        _NonOperatingProfitAccount = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Profit tax payable account")
                    {
                        _ProfitTaxPayableAccount = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "VAT correspondent expense account")
                    {
                        _CorrespondentExpenseAccount = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Incomes account for zero VAT supply")
                    {
                        _IncomesAccountForZeroVAT = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Incomes account for untaxed supply")
                    {
                        _IncomesAccountForUntaxed = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Expense account for item write off")
                    {
                        _ExpenseForWriteOffAccount = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Expense account for fixed asset write off ")
                    {
                        _ExpenseAccountForFixedAssetWriteOff = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Payable VAT account")
                    {
                        _PayableVATAccount = Dr0["ValueString"].ToString().Trim();
                    }
                    if (Dr0["KeyName"].ToString() == "Payable excise account")
                    {
                        _PayableExciseAccount = Dr0["ValueString"].ToString().Trim();
                    }
                }
                if (!OmmitAccount && Dr0["KeyName"].ToString() == "Profit tax rate")
                {
                    // The profit tax rate is parsed as a double and is not an account, so it gets
                    // no ID lookup below.
                    ProfitTaxRate = MyDORVOTRO_Tools.GetDoubleValue(Dr0["ValueString"].ToString(), 8);
                }
            }

            if(OmmitAccount)
            {
                return true;
            }

            DataTable Dt = new DataTable();

            // One IN list holds all eleven trimmed codes, so an empty code only becomes a literal
            // N'' that matches no account.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account]" +
                        " FROM [OA_Accounts] WHERE [Account] IN (N'" + EscapeSqlText(_ParentForResponsiblePerson.Trim()) + "',N'" + EscapeSqlText(_IncomesAccountForSupply.Trim()) + "',N'" + EscapeSqlText(_NonOperatingProfitAccount.Trim()) + "',N'" + EscapeSqlText(_ProfitTaxPayableAccount.Trim()) + "',N'" + EscapeSqlText(_CorrespondentExpenseAccount.Trim()) + "',N'" + EscapeSqlText(_IncomesAccountForZeroVAT.Trim()) + "',N'" + EscapeSqlText(_IncomesAccountForUntaxed.Trim()) + "',N'" + EscapeSqlText(_ExpenseForWriteOffAccount.Trim()) + "',N'" + EscapeSqlText(_PayableVATAccount.Trim()) + "',N'" + EscapeSqlText(_PayableExciseAccount.Trim()) + "',N'" + EscapeSqlText(_ExpenseAccountForFixedAssetWriteOff.Trim()) + "')"
                        , Dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                Dt = null;
                return false;
            }
            // Returned rows are matched back by exact string compare against the trimmed codes
            // stored above. A code with no matching account leaves its ID field unchanged;
            // SetProperties writes such an ID as DBNull when it is 0.
            foreach (DataRow Dr1 in Dt.Rows)
            {
                if (Dr1["Account"].ToString() == _ParentForResponsiblePerson)
                {
                    _OA_ParentForResponsiblePersonsID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _IncomesAccountForSupply)
                {
                    _OA_IncomesAccountForSupplyID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _NonOperatingProfitAccount)
                {
                    _OA_NonOperatingProfitAccountID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _ProfitTaxPayableAccount)
                {
                    _OA_ProfitTaxPayableAccountID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _CorrespondentExpenseAccount)
                {
                    _OA_CorrespondentExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _IncomesAccountForZeroVAT)
                {
                    _OA_IncomesAccountForZeroVATID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _IncomesAccountForUntaxed)
                {
                    _OA_IncomesAccountForUntaxedID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _ExpenseForWriteOffAccount)
                {
                    _OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _PayableVATAccount)
                {
                    _OA_PayableVATAccountsID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _PayableExciseAccount)
                {
                    _OA_PayableExciseAccountsID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
                if (Dr1["Account"].ToString() == _ExpenseAccountForFixedAssetWriteOff)
                {
                    _OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(Dr1["OA_AccountsID"].ToString());
                }
            }
            Dt = null;

            return true;
        }

        /// <summary>
        /// Returns one more than the largest NumericDocumentNumber of this transaction type in the
        /// calendar year of DocumentDate. For example, if the year's maximum is 41, it returns 42.
        /// It returns 0 without querying when the transaction type cannot be resolved.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            // Only the year is used. The range runs from 'Y-1-1' inclusive to '(Y+1)-1-1'
            // exclusive, which covers that whole year.
            int Mont_ = DocumentDate.Year;

            if (!GetTransactionTypeForInventoryOperation())
            {
                return 0;
            }

            string SQLS =
               "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                " AND [DocumentDate]>='" + Mont_.ToString() + "-1-1'" +
                " AND [DocumentDate]<'" + (Mont_ + 1).ToString() + "-1-1'";

            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// Counts transactions of the same type and calendar year whose DocumentNumber equals
        /// TransactionDocumentNumber, and reports true if any exist. It returns false when the
        /// transaction type cannot be resolved.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int Mont_ = DocumentDate.Year;

            if (!GetTransactionTypeForInventoryOperation())
            {
                return false;
            }

            string SQLS =
               "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + EscapeSqlText(TransactionDocumentNumber) + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                " AND [DocumentDate]>='" + Mont_.ToString() + "-1-1'" +
                " AND [DocumentDate]<'" + (Mont_ + 1).ToString() + "-1-1'" +
                (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");

            int Cnt_ = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (Cnt_ > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies this object's fields into the single header row DataTable_.Rows[0] before saving.
        /// It returns false when there is no header row or the transaction type cannot be resolved.
        /// Zero IDs and a zero profit tax rate are written as DBNull, so the database stores no
        /// link instead of ID 0.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            if (!GetTransactionTypeForInventoryOperation())
            {
                return false;
            }

            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;

            // With entries, the header takes BOTransaction's own transaction date so the two
            // agree.
            if (BOTransaction.EntriesListView.Rows.Count == 0) //If no entries will be written to database it is suffice to save one date into the document
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }

            DataTable_.Rows[0]["OrderDate"] = OrderDate;
            if (OrderNumber == "")
            {
                DataTable_.Rows[0]["OrderNumber"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OrderNumber"] = OrderNumber;
            }

            // Keeps BOTransaction's date equal to the document date when it has no entries,
            // matching the header value set above.
            if(BOTransaction.EntriesListView.Rows.Count == 0)
            {
                BOTransaction.TransactionDate = _DocumentDate;
            }


            DataTable_.Rows[0]["Supplier"] = Supplier;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            if (OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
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
                DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            }
            // In the register currency the rate is forced to 1 and is not fixed. This runs before
            // Rate and IsRateFixed are written below, so the header always gets 1 and false in
            // that case.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1;
            }
            // The responsible-person parent account ID goes into the OA_ParentForBuyerAccountsID
            // column.
            if (_OA_ParentForResponsiblePersonsID == 0)
            {
                DataTable_.Rows[0]["OA_ParentForBuyerAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ParentForBuyerAccountsID"] = _OA_ParentForResponsiblePersonsID;
            }
            if (_OA_IncomesAccountForSupplyID == 0)
            {
                DataTable_.Rows[0]["OA_IncomesAccountForSupplyID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_IncomesAccountForSupplyID"] = _OA_IncomesAccountForSupplyID;
            }
            if (_OA_NonOperatingProfitAccountID == 0)
            {
                DataTable_.Rows[0]["OA_NonOperatingProfitAccountID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_NonOperatingProfitAccountID"] = _OA_NonOperatingProfitAccountID;
            }
            if (_OA_ProfitTaxPayableAccountID == 0)
            {
                DataTable_.Rows[0]["OA_ProfitTaxPayableAccountID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ProfitTaxPayableAccountID"] = _OA_ProfitTaxPayableAccountID;
            }
            if (_OA_CorrespondentExpenseAccountID == 0)
            {
                DataTable_.Rows[0]["OA_CorrespondentExpenseAccountID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CorrespondentExpenseAccountID"] = _OA_CorrespondentExpenseAccountID;
            }
            if (ProfitTaxRate == 0)
            {
                DataTable_.Rows[0]["ProfitTaxRate"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ProfitTaxRate"] = ProfitTaxRate;
            }
            if (_OA_IncomesAccountForZeroVATID == 0)
            {
                DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"] = _OA_IncomesAccountForZeroVATID;
            }
            if (_OA_IncomesAccountForUntaxedID == 0)
            {
                DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"] = _OA_IncomesAccountForUntaxedID;
            }
            if (OA_ExpenseForWriteOffAccountsID == 0)
            {
                DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"] = OA_ExpenseForWriteOffAccountsID;
            }
            if (_OA_ExpenseAccountForFixedAssetWriteOffID == 0)
            {
                DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"] = _OA_ExpenseAccountForFixedAssetWriteOffID;
            }
            if (OA_PayableVATAccountsID == 0)
            {
                DataTable_.Rows[0]["OA_PayableVATAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_PayableVATAccountsID"] = OA_PayableVATAccountsID;
            }
            if (OA_PayableExciseAccountsID == 0)
            {
                DataTable_.Rows[0]["OA_PayableExciseAccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_PayableExciseAccountsID"] = OA_PayableExciseAccountsID;
            }

            DataTable_.Rows[0]["Rate"] = _Rate;
            DataTable_.Rows[0]["IsRateFixed"] = _IsRateFixed;

            DataTable_.Rows[0]["Amount"] = _Amount;
            DataTable_.Rows[0]["VAT"] = _VAT;
            DataTable_.Rows[0]["Excise"] = _Excise;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;

            if (_OA_SalePriceTypesID == 0)
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;
            }
            DataTable_.Rows[0]["OwnerVATType"] = _OwnerVATType;

            return true;
        }

        /// <summary>
        /// Saves the document. Totals and header fields are set first, and the header permission
        /// and CheckProperties checks run before any transaction opens, so their failures need no
        /// rollback. After BeginTransaction, every failure rolls back. Asset close dates are
        /// reopened before the transaction is saved and closed again after the item rows are
        /// written, so they reflect the current items.
        /// </summary>
        public bool Update()
        {
            CalculateTotals();

            if (!SetProperties())
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Runs before Fill_ItemsDataTable, so it sees ItemsDataTable as loaded before that
            // call rebuilds it.
            if(!Release_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            Fill_ItemsDataTable("OA_ManagerialEntriesID");

            // The rebuilt item rows get their own permission check against the item view, filling
            // slot 2's permission filter.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_InventoryOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            BOTransaction.ActionSource = GetType().Name;

            if (!BOTransaction.Update(true, false))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // The header shares its key with the transaction just written, so the ID is copied
            // into the header row before the descriptors are saved.
            _ID = BOTransaction.ID;
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // Item rows must be linked to the new entry IDs before they are saved, which is why
            // this sits between the transaction update and the descriptor save.
            SetOA_EntriesIDToItemsDataTable();

            bool IsTrue_ = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!IsTrue_)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }

            // Fixed-asset closing reads ItemsView after the save, so it uses the items as now
            // stored.
            if (!Fill_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Links item rows to transaction entries. Every item's OA_EntriesID is cleared first, then
        /// each entry whose ManagerialSequenceNumber is zero or more writes its OA_EntriesID to the
        /// first item row with that SequenceNumber. For example, an entry with sequence 3 and ID
        /// 120 sets 120 on the item with SequenceNumber 3. If the entries have no such column, the
        /// table is left untouched.
        /// </summary>
        private void SetOA_EntriesIDToItemsDataTable()
        {
            if(BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int j = 0; j < ItemsDataTable.Rows.Count; j++)
                {
                    ItemsDataTable.Rows[j]["OA_EntriesID"] = DBNull.Value;
                }
                for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
                {
                    int SequenceNumber_ = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["ManagerialSequenceNumber"].ToString());
                    // Negative sequence numbers belong to entries tied to no item row and are
                    // skipped.
                    if (SequenceNumber_ >= 0)
                    {
                        DataRow[] dRows = ItemsDataTable.Select("[SequenceNumber]=" + SequenceNumber_.ToString());
                        if (dRows.Length > 0)
                        {
                            dRows[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[i]["OA_EntriesID"];
                        }
                    }
                }
                // Per ADO.NET, this sets every row of ItemsDataTable to RowState Unchanged.
                ItemsDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Sets the close date of fixed assets (item type "1") to the document date. An asset is
        /// closed when its item shows a shortage above zero, or when its DepreciationCost is zero
        /// or less. Nothing is done when the transaction has no entries or is delayed. The single
        /// MyFixedAssets instance is reloaded by GetByID for each row.
        /// </summary>
        private bool Fill_AssetsInformation()
        {
            if(BOTransaction.EntriesListView.Rows.Count == 0)
            {
                return true;
            }

            if(BOTransaction.TransactionDelay)
            {
                return true;
            }

            for (int i = 0; i < ItemsView.Rows.Count; ++i)
            {
                if(ItemsView.Rows[i]["Item type"].ToString() == "1")
                {
                    if (!MyFixedAssets.GetByID(MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString())
                                        , ActiveDatabase, true))
                    {
                        return false;
                    }

                    if(MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Shortage"].ToString(), 8) > 0) //If write off - fixed assets will be closed
                    {
                        MyFixedAssets.IsCloseDateNULL = false;
                        MyFixedAssets.CloseDate = _DocumentDate;
                        if (!MyFixedAssets.Update())
                        {
                            return false;
                        }
                    }
                    else if(MyFixedAssets.DepreciationCost <= 0) // If depreciation is very small or negative on date of closing, it will be closed too.
                    {
                        MyFixedAssets.IsCloseDateNULL = false;
                        MyFixedAssets.CloseDate = _DocumentDate;
                        if (!MyFixedAssets.Update())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Undoes Fill_AssetsInformation for the items in ItemsDataTable. Each fixed asset (column
        /// ItemType "1") with DepreciationCost above zero has its close date cleared. Assets at
        /// zero or below stay closed. This only runs when BOTransaction has entries.
        /// </summary>
        private bool Release_AssetsInformation()
        {
            if(!BOTransaction.HasEntries)
            {
                return true;
            }

            for (int i = 0; i < ItemsDataTable.Rows.Count; ++i)
            {
                if (ItemsDataTable.Rows[i]["ItemType"].ToString() == "1")
                {
                    if (!MyFixedAssets.GetByID(MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[i]["OA_ItemsID"].ToString())
                                        , ActiveDatabase, true))
                    {
                        return false;
                    }
                    if(MyFixedAssets.DepreciationCost > 0)
                    {
                        MyFixedAssets.IsCloseDateNULL = true;
                        if (!MyFixedAssets.Update())
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the document given by pID for deletion and deletes it. The object is refused with
        /// error 51214 when the managerial accounting license is 0. A failure in GetProperties
        /// returns false before anything is changed.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        /// <summary>
        /// Checks delete permission on the header and the items before opening the transaction, so
        /// a refusal needs no rollback. It then reopens the asset close dates, deletes the
        /// descriptor data, and deletes the shared-ID transaction, rolling back on any failure.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_InventoryOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!Release_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Slot 0 is marked here for permission checking only before the descriptors are
            // deleted.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;

            bool IsTrue_ = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!IsTrue_)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            BOTransaction.ActionSource = GetType().Name;

            // The same _ID is passed because the transaction and the header share one key.
            if (!BOTransaction.Delete(_ID, ActiveDatabase, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Returns ItemsView itself, not a copy, so changes made by the caller fire the handlers
        /// attached in PrepareNewProperties.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }
        /****************************************
         * 
         * support functions and procedures
         * 
         * **************************************/
        private string RecordVisualizer()
        {
            // Builds the record label that is put in front of error descriptions. For example,
            // with _ID 57 and document number A-12 it gives the ID field name, then =57 [A-12],
            // then a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }
    }
}
