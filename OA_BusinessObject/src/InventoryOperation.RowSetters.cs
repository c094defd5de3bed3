/*
 * Holds the per-row setters for an inventory operation's entry grid. Each setter takes a new cell
 * value as text, resolves it against the database through MyDORVOTRO_Tools lookups run on the
 * active connection and transaction, and fills the paired ID and display columns of the DataRow.
 * The setters raise ResetingFlag first. A failed lookup registers an error on ActiveDatabase and
 * returns false. Cost centre and item changes cascade into ChangeQuantity, and
 * RegetResponsibePersone reloads the responsible person from per-cost-centre assignments. Choosing
 * an item fills most columns from MyItem, and CalculateStock derives the register-unit quantity
 * from totals of earlier transactions.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class InventoryOperation: IDisposable
    {
        /// <summary>
        /// Resolves a typed account number to its OA_AccountsID, the reverse of
        /// SetOA_AccountsIDExpenseAccount; only the ID column is written here, never the display
        /// column.
        /// </summary>
        private bool ItemWriteOffExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            // A blank or whitespace-only value clears the ID to DBNull rather than to the 0 that
            // ClearRowFields uses.
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = System.DBNull.Value;
                return true;
            }

            string sID = "";
            // Single quotes are doubled so the value stays inside the N'…' Unicode literal; A'B is
            // sent as N'A''B'.
            sID = this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account =N'" + NewValue.Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            // GetValue yields an empty string both when no account matches and when the row cannot
            // be read, so one error covers both cases and the row is left unchanged.
            if (sID == "")
            {
                this.ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItemWriteOffExpenseAccount", "JaldaDor", 0);
                return false;
            }

            // int.Parse expects the lookup to return the integer key as text.
            CurrentRow["OA_AccountsIDExpenseAccount"] = int.Parse(sID);

            return true;
        }

        /// <summary>
        /// Resolves an account ID to its account number and writes only the display column; the ID
        /// column itself is not touched on any path.
        /// </summary>
        private bool SetOA_AccountsIDExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            // Both "0" and blank mean no account, so the display text is emptied without a lookup.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Item write-off expense account"] = "";
                return true;
            }

            string sAccount = "";
            // SqlInteger keeps only a parsed integer in the WHERE text; "12" stays 12, while "x"
            // becomes 0 and is then looked up as ID 0.
            sAccount = this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID = " + SqlInteger(NewValue), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            if (sAccount == "")
            {
                this.ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Item write-off expense account"] = sAccount;

            return true;
        }

        /// <summary>
        /// Resolves a cost centre by name into OA_CostCentreID, then recomputes quantities and
        /// reloads the responsible person for that cost centre.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = System.DBNull.Value;
                // ChangeQuantity runs even when the cost centre is cleared; false is passed
                // because the item itself has not changed.
                this.ChangeQuantity(CurrentRow, false);
                return true;
            }

            string sID = "";
            sID = this.MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            if (sID == "")
            {
                this.ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }

            // The ID must be stored before RegetResponsibePersone, which reads OA_CostCentreID
            // from the row to pick the assignment.
            CurrentRow["OA_CostCentreID"] = int.Parse(sID);

            this.ChangeQuantity(CurrentRow, false);

            this.RegetResponsibePersone(CurrentRow);

            return true;
        }

        /// <summary>
        /// Builds the query for the item's default responsible person held on OA_Items. The RIGHT
        /// JOINs keep the item row even when it has no person or the person has no account, so
        /// those columns can come back DBNull.
        /// </summary>
        private string RepPersStr(DataRow CurrentRow)
        {
            return "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account]"
            + " FROM [OA_Accounts] RIGHT JOIN ([OA_DebitorCreditor] RIGHT JOIN [OA_Items] ON [OA_DebitorCreditor].[OA_DebitorCreditorID] = [OA_Items].[OA_DebitorCreditorID]) ON [OA_Accounts].[OA_AccountsID] = [OA_DebitorCreditor].[OA_AccountsID]"
            + " WHERE [OA_Items].[OA_ItemsID]=" + CurrentRow["OA_ItemsID"].ToString();
        }

        /// <summary>
        /// Reloads the responsible person by item type. Type 0 looks for a person assigned to the
        /// item in the current cost centre and falls back to the item default; type 1 uses the
        /// default only; any other type runs no query, so the row keeps its current person.
        /// </summary>
        private void RegetResponsibePersone(DataRow CurrentRow)
        {
            DataTable dt = new DataTable();
            if (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 0)
            {
                // The cost centre comes from the row, or from the operation's OA_CostCentreID when
                // the row holds 0; with row 0 and operation 5 the filter is OA_CostCentreID=5.
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account]"
                    + " FROM [OA_Accounts] RIGHT JOIN ([OA_DebitorCreditor] RIGHT JOIN [OA_ItemResponsiblePerson] ON [OA_DebitorCreditor].[OA_DebitorCreditorID] = [OA_ItemResponsiblePerson].[OA_DebitorCreditorID]) ON [OA_Accounts].[OA_AccountsID] = [OA_DebitorCreditor].[OA_AccountsID]"
                    + " WHERE [OA_ItemResponsiblePerson].[OA_ItemsID]=" + CurrentRow["OA_ItemsID"].ToString() + " AND [OA_ItemResponsiblePerson].[OA_CostCentreID]=" + (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) == 0 ? this.OA_CostCentreID.ToString() : CurrentRow["OA_CostCentreID"].ToString()),
                    dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);

                // No per-cost-centre assignment was found, so the item's default person is loaded
                // into the same table.
                if (dt.Rows.Count == 0)
                {
                    this.MyDORVOTRO_Tools.FillDataTableFromDatabase(this.RepPersStr(CurrentRow), dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
                }
            }
            else if (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 1)
            {
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase(this.RepPersStr(CurrentRow), dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            }

            // Only the first result row is used; with none, the person columns keep their previous
            // values. Through the RIGHT JOINs the copied values may be DBNull.
            if (dt.Rows.Count != 0)
            {
                CurrentRow["OA_DebitorCreditorID"] = dt.Rows[0]["OA_DebitorCreditorID"];
                CurrentRow["Responsible person"] = dt.Rows[0]["Name"];
                CurrentRow["Identity number"] = dt.Rows[0]["Code"];
                CurrentRow["OA_AccountsIDResponsiblePerson"] = dt.Rows[0]["OA_AccountsID"];
                CurrentRow["Responsible person register parent account"] = dt.Rows[0]["Account"];
            }

            dt = null;
        }

        /// <summary>
        /// Resolves a cost centre ID to its name, stores both columns, then cascades like
        /// SetCostCentre.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            // On "0" or blank only the display name is emptied; OA_CostCentreID keeps its value
            // while quantities are recomputed.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                this.ChangeQuantity(CurrentRow, false);
                return true;
            }

            string sCostCentreName = "";
            sCostCentreName = this.MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + SqlInteger(NewValue), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            if (sCostCentreName == "")
            {
                this.ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Cost centre"] = sCostCentreName;
            // Both name and ID are written here, whereas SetCostCentre writes only the ID.
            CurrentRow["OA_CostCentreID"] = int.Parse(NewValue);
            this.ChangeQuantity(CurrentRow, false);

            // Runs after the ID is stored, since the reload reads the row's cost centre.
            this.RegetResponsibePersone(CurrentRow);
            return true;
        }

        /// <summary>
        /// Fills the responsible person columns from an OA_DebitorCreditor ID, including the
        /// person's VAT type and register parent account, then recomputes VAT.
        /// </summary>
        private bool SetDebitorCreditorByID(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            // Clearing zeroes the IDs and VAT type and still calls SetVATRateAndVAT, so VAT
            // follows the removed person.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Responsible person"] = "";
                CurrentRow["Identity number"] = "";
                CurrentRow["OA_DebitorCreditorID"] = 0;
                CurrentRow["DebitorCreditorVATType"] = 0;
                CurrentRow["OA_AccountsIDResponsiblePerson"] = 0;
                CurrentRow["Responsible person register parent account"] = "";
                this.SetVATRateAndVAT(CurrentRow);
                return true;
            }

            DataTable dt = new DataTable();
            // The RIGHT JOIN returns the person even without a linked account; OA_AccountsID and
            // Account are then DBNull and are copied as such.
            this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[VATType],[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor]"
                + " ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + SqlInteger(NewValue),
                dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);

            if (dt.Rows.Count == 0)
            {
                this.ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Responsible person"] = dt.Rows[0]["Name"].ToString();
            CurrentRow["Identity number"] = dt.Rows[0]["Code"].ToString();
            CurrentRow["DebitorCreditorVATType"] = dt.Rows[0]["VATType"].ToString();
            // The stored ID comes from the input through GetIntValue, because this query does not
            // select the ID column.
            CurrentRow["OA_DebitorCreditorID"] = this.MyDORVOTRO_Tools.GetIntValue(NewValue);
            CurrentRow["OA_AccountsIDResponsiblePerson"] = dt.Rows[0]["OA_AccountsID"];
            CurrentRow["Responsible person register parent account"] = dt.Rows[0]["Account"];
            this.SetVATRateAndVAT(CurrentRow);

            return true;
        }

        /// <summary>
        /// Same as SetDebitorCreditorByID, but the lookup key is the person's Code; Identity number
        /// is not written on either path.
        /// </summary>
        private bool SetDebitorCreditor(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Responsible person"] = "";
                CurrentRow["OA_DebitorCreditorID"] = 0;
                CurrentRow["OA_DebitorCreditorID"] = 0;
                CurrentRow["DebitorCreditorVATType"] = 0;
                CurrentRow["OA_AccountsIDResponsiblePerson"] = 0;
                CurrentRow["Responsible person register parent account"] = "";
                this.SetVATRateAndVAT(CurrentRow);
                return true;
            }

            DataTable dt = new DataTable();
            // Code is matched as a Unicode literal with quotes doubled; if several persons share a
            // code, the first returned row wins.
            this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[VATType],[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor]"
                + " ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] WHERE [Code]=N'" + NewValue.Replace("'", "''") + "'",
                dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);

            if (dt.Rows.Count == 0)
            {
                this.ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetDebitorCreditor", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Responsible person"] = dt.Rows[0]["Name"].ToString();
            // The ID comes from the result row here, since the input was a code, not an ID.
            CurrentRow["OA_DebitorCreditorID"] = this.MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_DebitorCreditorID"].ToString());
            CurrentRow["DebitorCreditorVATType"] = dt.Rows[0]["VATType"].ToString();
            CurrentRow["OA_AccountsIDResponsiblePerson"] = dt.Rows[0]["OA_AccountsID"];
            CurrentRow["Responsible person register parent account"] = dt.Rows[0]["Account"];
            this.SetVATRateAndVAT(CurrentRow);

            return true;
        }

        /// <summary>
        /// Converts an entered quantity into the register unit for items with a double registration
        /// unit, using the stock-to-quantity ratio of earlier entries; other items get 0.
        /// </summary>
        private void CalculateStock(string NewValue, DataRow CurrentRow)
        {
            if (!this.MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Quantity in register unit"] = 0;
                return;
            }

            double QuantityInRegisterUnit = 0;
            // The entry account is the item's own account under its parent, found through
            // MyAccount.GetAccountByParent. The cost centre group is read for the operation's
            // _OA_CostCentreID, not the row's, and the quantity is parsed to 8 decimals.
            this.CalculateAvarageStockByQuantity(this.MyAccount.GetAccountByParent(this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), this.ActiveDatabase, true, false), this._OA_CostCentreID, this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "WHERE OA_CostCentreID=" + this._OA_CostCentreID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans)), this.MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8), ref QuantityInRegisterUnit);

            CurrentRow["Quantity in register unit"] = QuantityInRegisterUnit;
        }

        /// <summary>
        /// Scales Quantity by the summed Stock/Quantity ratio of earlier entries. With sums Stock
        /// 30 and Quantity 12, an input of 4 gives 4 * 30 / 12 = 10. Stock stays 0 when either sum
        /// is 0, so no division by zero happens. The method returns true on every path.
        /// </summary>
        private bool CalculateAvarageStockByQuantity(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, double Quantity, ref double Stock)
        {
            Stock = 0;

            DataTable dt = new DataTable();
            this.MyDORVOTRO_Tools.FillDataTableFromDatabase(this.AvarageStockSQL_Command_FromPrevTrnsaction(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID), dt, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
            
            if (dt.Rows.Count != 0 && this.MyDORVOTRO_Tools.GetDoubleValue(dt.Rows[0]["Stock"].ToString(), 8) != 0 && this.MyDORVOTRO_Tools.GetDoubleValue(dt.Rows[0]["Quantity"].ToString(), 8) != 0)
            {
                Stock = Math.Round(Quantity * this.MyDORVOTRO_Tools.GetDoubleValue(dt.Rows[0]["Stock"].ToString(), 8) / this.MyDORVOTRO_Tools.GetDoubleValue(dt.Rows[0]["Quantity"].ToString(), 8), 8);
            }

            Stock = Math.Round(Stock, 8);

            dt = null;
            
            return true;
        }

        /// <summary>
        /// Builds the SUM query over earlier entries. A group ID of 0 or less limits it to one
        /// account and cost centre; a positive group covers every cost centre in that group.
        /// Entries flagged TransferWithinCostCentreGroup are skipped there, so movements between
        /// cost centres of the same group do not count.
        /// </summary>
        private string AvarageStockSQL_Command_FromPrevTrnsaction(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID)
        {
            if (OA_CostCentreGroupID <= 0)
            {
                return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + this.GetTransactionJoin() +
                    "WHERE [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
            }

            return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + this.GetTransactionJoin()
                + ")ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();
        }

        /// <summary>
        /// Joins entries to transactions that are not delayed (Delay=0) and lie before this
        /// document. A saved document (ID &gt; 0) takes earlier dates excluding itself, plus
        /// same-date transactions with a lower ID; for ID 40 on date D, 38 on D counts and 41 on D
        /// does not. An unsaved document takes every transaction up to and including its date.
        /// </summary>
        private string GetTransactionJoin()
        {
            return " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " + (this.ID > 0 ?
                " AND (([T].[TransactionDate]<" + this.MyDORVOTRO_Tools.SQLDateTime(this.DocumentDate, this.ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + this._ID.ToString() + ") OR ([T].[TransactionDate]=" + this.MyDORVOTRO_Tools.SQLDateTime(this.DocumentDate, this.ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + this._ID.ToString() + " )) " : " AND [T].[TransactionDate]<=" + this.MyDORVOTRO_Tools.SQLDateTime(this.DocumentDate, this.ActiveDatabase.isDBCompactEdition)
                );
        }

        /// <summary>
        /// Resets every item-derived column to its empty value, so a removed or unknown item leaves
        /// no stale data; the double-unit flag and register quantity go to DBNull rather than 0.
        /// </summary>
        private void ClearRowFields(DataRow CurrentRow)
        {
            CurrentRow["OA_ItemsID"] = 0;
            CurrentRow["Code"] = "";
            CurrentRow["Inventory number"] = "";
            CurrentRow["Item"] = "";
            CurrentRow["OA_AccountsID"] = 0;
            CurrentRow["Item type"] = 0;
            CurrentRow["Register parent account"] = "";
            CurrentRow["Item VAT type"] = 0;
            CurrentRow["ExciseRate"] = 0;
            CurrentRow["OA_AccountsIDExpenseAccount"] = 0;
            CurrentRow["Item write-off expense account"] = "";
            CurrentRow["OA_DebitorCreditorID"] = 0;
            CurrentRow["Responsible person"] = "";
            CurrentRow["OA_AccountsIDResponsiblePerson"] = 0;
            CurrentRow["Responsible person register parent account"] = "";
            CurrentRow["Identity number"] = "";
            CurrentRow["OA_CostUnitID"] = 0;
            CurrentRow["Cost unit"] = "";
            CurrentRow["OA_CostCentreID"] = 0;
            CurrentRow["Cost centre"] = "";
            CurrentRow["Stock balance"] = 0;
            CurrentRow["Balance stock in actual unit"] = 0;
            CurrentRow["Stock balance unit"] = "";
            CurrentRow["OA_StockUnitsIDStockBalance"] = 0;
            CurrentRow["Actual stock balance unit"] = "";
            CurrentRow["OA_StockUnitsIDActualStockUnit"] = 0;
            CurrentRow["Excess"] = 0;
            CurrentRow["Shortage"] = 0;
            CurrentRow["Unit prime cost"] = 0;
            CurrentRow["Prime cost"] = 0;
            CurrentRow["Price"] = 0;
            CurrentRow["Excise"] = 0;
            CurrentRow["Amount"] = 0;
            CurrentRow["VAT"] = 0;
            CurrentRow["VATRate"] = 0;
            CurrentRow["Item sale price"] = 0;
            CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
            CurrentRow["Item sale price currency"] = "";
            CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
            CurrentRow["Item sale price unit"] = "";
            CurrentRow["Item sale price in sale currency and unit"] = 0;
            CurrentRow["Has a double registration unit"] = System.DBNull.Value;
            CurrentRow["Register unit"] = "";
            CurrentRow["Quantity in register unit"] = System.DBNull.Value;
        }

        /// <summary>
        /// Validates an entered quantity. It returns false with no error message when the row has
        /// no item or the value is negative; ResetingFlag is raised only after those checks pass.
        /// </summary>
        private bool CheckQuantities(string NewValue, DataRow CurrentRow, string UpdateField)
        {
            if (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) == 0)
            {
                return false;
            }

            if (this.MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8) < 0)
            {
                return false;
            }

            this.ResetingFlag = true;
            switch (UpdateField)
            {
                // Only Shortage is checked, against Stock balance: with balance 5, a shortage of 6
                // adds error 51256 and returns false, while 5 passes. Other fields accept any
                // non-negative value.
                case "Shortage":
                    if (this.MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8) > this.MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8))
                    {
                        this.ActiveDatabase.ErrorAdd(51256, "", this.RecordVisualizer() + "<T>Shortage</T> [" + this.MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8) + "]" + "\n<T>Stock balance</T> [" + this.MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock balance"].ToString(), 8) + "]"
                            + "\n <T>Item</T>: [" + CurrentRow["Inventory number"].ToString() + "] " + CurrentRow["Code"].ToString() + " - " + CurrentRow["Item"].ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor", 0);
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Loads an item by ID and fills the row from MyItem: codes, responsible person, prices,
        /// cost unit, units, excise, accounts. It then recomputes quantities.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            this.ResetingFlag = true;

            // Unlike the other setters, the value is not trimmed here, so whitespace goes on to
            // the item lookup below.
            if (NewValue == "0" || NewValue == "")
            {
                this.ClearRowFields(CurrentRow);
                return true;
            }

            bool bItemChanged = false;
            // Compared through GetIntValue; the flag decides whether the actual stock unit is
            // reset and is passed on to ChangeQuantity.
            if (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != this.MyDORVOTRO_Tools.GetIntValue(NewValue))
            {
                bItemChanged = true;
            }

            // Set before GetByID so the loaded item's sale unit falls back to its register unit
            // when it has none.
            this.MyItem.SaleUnitIfIsNullGetUnit = true;

            int iItemsID;
            // A non-numeric value skips the database lookup and goes straight to the clearing
            // branch.
            if (int.TryParse(NewValue, out iItemsID) && this.MyItem.GetByID(iItemsID, this.ActiveDatabase, true, 0))
            {
                CurrentRow["OA_ItemsID"] = this.MyItem.ID;
                CurrentRow["Code"] = this.MyItem.Code;
                CurrentRow["Inventory number"] = this.MyItem.InventoryNumber;
                CurrentRow["Item"] = this.MyItem.Name;

                //Responsible person
                CurrentRow["OA_DebitorCreditorID"] = this.MyItem.OA_DebitorCreditorID;
                CurrentRow["Responsible person"] = this.MyItem.ResponsiblePerson;
                CurrentRow["Identity number"] = this.MyItem.ResponsiblePersonIdentityNumber;
                //Responsible person

                //Price
                CurrentRow["Price"] = this.MyItem.SalePrice * this.PriceCorrector((this.MyItem.OA_CurrenciesID != 0 ? this.MyItem.OA_CurrenciesID : this.ActiveDatabase.RegisterCurrenciesID), this._OA_CurrenciesID); ;
                CurrentRow["Item sale price"] = this.MyItem.SalePrice;
                // An item without its own currency is priced in the register currency; Price above
                // is the sale price converted by PriceCorrector into the operation's
                // _OA_CurrenciesID.
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = (this.MyItem.OA_CurrenciesID != 0 ? this.MyItem.OA_CurrenciesID : this.ActiveDatabase.RegisterCurrenciesID);
                CurrentRow["Item sale price currency"] = this.MyItem.Currencies;
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = this.MyItem.OA_StockUnitsID; ;
                CurrentRow["Item sale price unit"] = this.MyItem.SaleUnit;
                // Copies the converted item price before SetPrice may replace Price with a
                // sale-price-type price.
                CurrentRow["Item sale price in sale currency and unit"] = CurrentRow["Price"];
                //Price

                //Cost unit
                if (this.MyItem.OA_CostUnitID != 0)
                {
                    // When the item has no cost unit, the row keeps whatever cost unit it already
                    // held.
                    CurrentRow["OA_CostUnitID"] = this.MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = this.MyItem.CostUnit;
                }
                //Cost unit

                //Responsible person
                if (this.MyItem.ItemType != ItemTypeENUM.FixedAsset)
                {
                    // Items other than fixed assets take the person assigned for the row's cost
                    // centre, or the operation's when the row has 0; the identity number is then
                    // read separately from OA_DebitorCreditor.
                    System.Data.DataRow[] drResponsiblePerson = this.MyItem.DataTableResponsiblePersonView.Select("[OA_CostCentreID]=" + (this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0 ? CurrentRow["OA_CostCentreID"].ToString() : this._OA_CostCentreID.ToString()));
                    if (drResponsiblePerson.Length != 0)
                    {
                        CurrentRow["OA_DebitorCreditorID"] = drResponsiblePerson[0]["OA_DebitorCreditorID"];
                        CurrentRow["Responsible person"] = drResponsiblePerson[0]["Responsible person"];
                        CurrentRow["Identity number"] = this.MyDORVOTRO_Tools.GetValue("Code", "OA_DebitorCreditor", "OA_DebitorCreditorID=" + this.MyDORVOTRO_Tools.GetIntValue(drResponsiblePerson[0]["OA_DebitorCreditorID"].ToString()), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
                    }
                }
                //Responsible person

                //Has a double registration unit check
                if (this.MyItem.HasDoubleRegisterUnit)
                {
                    // With a double registration unit, entries are made in the sale unit while
                    // Register unit keeps the item's base unit.
                    CurrentRow["Unit"] = this.MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsIDActualStockUnit"] = this.MyItem.OA_StockUnitsID_SaleUnit;
                    CurrentRow["Has a double registration unit"] = this.MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = this.MyItem.Unit;
                }
                else
                {
                    // Single-unit items drop any register-unit data left from a previous item.
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }
                //Has a double registration unit check

                //Price
                this.SetPrice(CurrentRow);
                //Price

                //Excise
                CurrentRow["Item VAT type"] = this.MyItem.VATType;

                // The guard avoids division by zero; when _Rate is 0, ExciseRate keeps its
                // previous value. With an ExciseRate of 10, an excise-unit rate of 5, an item-unit
                // rate of 1 and _Rate 2, the result is 10 / 5 * 1 / 2 = 1.
                if (this._Rate != 0)
                {
                    CurrentRow["ExciseRate"] = this.MyItem.ExciseRate / this.MyItem.StockRegisterRate(this.MyItem.OA_StockUnitsID_ExciseUnit) * this.MyItem.StockRegisterRate(this.MyItem.OA_StockUnitsID) / this._Rate;
                }
                //Excise

                //Unit
                CurrentRow["OA_StockUnitsIDStockBalance"] = this.MyItem.OA_StockUnitsID;
                CurrentRow["Stock balance unit"] = this.MyItem.Unit;

                // Runs after the double-unit branch, so for a newly chosen item it overrides the
                // sale unit set there; re-selecting the same item keeps the user's actual unit.
                if (bItemChanged == true)
                {
                    CurrentRow["OA_StockUnitsIDActualStockUnit"] = this.MyItem.OA_StockUnitsID;
                    CurrentRow["Actual stock balance unit"] = this.MyItem.Unit;
                }
                //Unit

                //OA_AccountsID
                CurrentRow["OA_AccountsID"] = this.MyItem.OA_AccountsID;
                // Item type is stored before RegetResponsibePersone runs, which branches on it and
                // may replace the person set above.
                CurrentRow["Item type"] = this.MyItem.ItemType;

                CurrentRow["Register parent account"] = this.MyItem.RegisterParentAccount;
                CurrentRow["OA_AccountsIDExpenseAccount"] = this.MyItem.OA_AccountsIDExpenseAccount;
                CurrentRow["Item write-off expense account"] = this.MyItem.ItemWriteOffExpenseAccount;
                //OA_AccountsID

                this.RegetResponsibePersone(CurrentRow);
            }
            else
            {
                // An ID that does not parse or load empties the row and returns false without
                // adding an error.
                this.ClearRowFields(CurrentRow);
                return false;
            }

            // Reached only after a successful load; bItemChanged tells ChangeQuantity whether the
            // item actually changed.
            this.ChangeQuantity(CurrentRow, bItemChanged);

            return true;
        }

        /// <summary>
        /// Replaces Price with the price for the operation's sale price type when one exists. Its
        /// currency falls back from the price type's, to the item's, to the register currency; it
        /// is converted into the operation currency, then into the row's sale price unit. Without a
        /// typed price, Price keeps the item sale price.
        /// </summary>
        private void SetPrice(DataRow CurrentRow)
        {
            double dPrice = 0;
            int iPriceCurrencyID = 0;
            if (this.MyItem.GetSalePriceBySalePriceTypes(ref dPrice, ref iPriceCurrencyID, this._OA_SalePriceTypesID))
            {
                dPrice = dPrice * this.PriceCorrector((iPriceCurrencyID == 0 ? (this.MyItem.OA_CurrenciesID != 0 ? this.MyItem.OA_CurrenciesID : this.ActiveDatabase.RegisterCurrenciesID) : iPriceCurrencyID), this._OA_CurrenciesID);
                dPrice = this.MyItem.GetSalePriceByUnit(this.MyDORVOTRO_Tools.GetIntValue(CurrentRow["ItemSalePriceOA_StockUnitsID"].ToString()), dPrice);
                CurrentRow["Price"] = dPrice;
            }
        }

        /// <summary>
        /// Turns text into a safe integer literal for SQL: "12" gives "12", " 7" gives "7" because
        /// TryParse allows surrounding white space, and "12a" gives "0".
        /// </summary>
        private static string SqlInteger(string Value)
        {
            int iValue;
            return int.TryParse(Value, out iValue) ? iValue.ToString() : "0";
        }
    }
}
