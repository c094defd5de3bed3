/*
 * Holds the header of a supply operation and keeps its linked IDs and display names in step with
 * the lookup tables for cost centres, accounts and sale price types. Each setter queries the
 * active database through MyDORVOTRO_Tools, passing both the compact and the server connection and
 * transaction held by ActiveDatabase, so ActiveDatabase must be assigned before any such setter
 * runs. Changing the cost centre or the sale price type feeds into ResetPrices, and a cost centre
 * change also calls ResetUnitCosts, so line prices follow the price type in force. The list
 * methods build one or two read descriptors, apply the view's read permissions, and read into
 * WorkingDataTableForList. PageCount and RowCount then report from the first descriptor, and Get
 * or GetByID load a single record by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    // ===================================
    #region // SupplyOperation
    // ===================================
    public partial class SupplyOperation : IDisposable
    {
        #region // Members
        //================
        public event TotalsChange TotalsChangedEvent
        {
            // Handlers are combined into and removed from the delegate field ak with += and -=, so
            // the event exposes exactly the handlers that ak holds.
            add { ak += value; }
            remove { ak -= value; }
        }
        #endregion

        #region // Properties
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                // The setter commits only an ID that exists in OA_CostCentre. Setting an ID with
                // no row clears both the ID and the name and recalculates as if no cost centre
                // were chosen. For example, setting 7 when no row 7 exists leaves ID 0, name ""
                // and ResetPriceForCostCentre(0).
                DataTable TableWork = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString() + "", TableWork,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
                if (TableWork.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = TableWork.Rows[0]["Name"].ToString();
                    // Prices are re-evaluated against the centre's sale price type before
                    // ResetUnitCosts runs, so unit costs are recalculated after any price change
                    // the new centre causes.
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(TableWork.Rows[0]["OA_SalePriceTypesID"].ToString()));
                    ResetUnitCosts();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    ResetPriceForCostCentre(0);
                    ResetUnitCosts();
                }
                TableWork = null;
            }
        }

        public string CostCentreName
        {
            get { return _CostCentreName; }
            set
            {
                DataTable TableWork = new DataTable();
                // The name is matched exactly as a Unicode literal, with single quotes doubled so
                // that a name such as O'Brien becomes N'O''Brien' and stays one SQL string.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace(@"'", "''") + "'", TableWork, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TableWork.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(TableWork.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(TableWork.Rows[0]["OA_SalePriceTypesID"].ToString()));
                    ResetUnitCosts();
                }
                else
                {
                    // This branch assigns through the OA_CostCentreID property rather than the
                    // field. That property runs its own lookup for ID 0 and its own price and
                    // unit-cost reset before the lines below clear the name and reset again.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    ResetPriceForCostCentre(0);
                    ResetUnitCosts();
                }
                TableWork = null;
            }
        }

        /// <summary>
        /// The buyer's own sale price type takes priority over the cost centre's type, but only
        /// when BuyerID is non-zero, the buyer's type is non-zero, and that type is not closed. In
        /// that case, prices are reset only if the type differs from the current one, and the
        /// method returns without looking at pOA_SalePriceTypesID. Otherwise the cost centre's type
        /// is used, again only when it differs. Example: the buyer's type 3 is open and the current
        /// type is 3, so nothing happens and the centre's type 5 is ignored. If type 3 is closed
        /// instead, ResetPrices(5, CostCentre) runs.
        /// </summary>
        private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
        {
            if (this.BuyerID != 0)
            {
                int BuyerSalePriceType = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]", "OA_DebitorCreditor", "WHERE [OA_DebitorCreditorID]=" + this.BuyerID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (BuyerSalePriceType != 0)
                {
                    if (IsSalePriceTypeClosed(BuyerSalePriceType) == false)
                    {
                        if (this._OA_SalePriceTypesID != BuyerSalePriceType)
                        {
                            ResetPrices(BuyerSalePriceType, GalmeBex.SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                        }
                        return;
                    }
                }
            }
            // The comparison with the current type avoids recalculating line prices when the
            // effective price type does not change.
            if (this._OA_SalePriceTypesID != pOA_SalePriceTypesID)
            {
                ResetPrices(pOA_SalePriceTypesID, GalmeBex.SalePriceChangingReasonENUM.CostCentre );
            }
        }
        
         #region (Счета)

        /// <summary>
        /// Unlike the other account pairs, this one remembers the last valid ID and account text in
        /// the *Saved fields. An unknown non-zero ID logs error 51190 and restores the previous
        /// pair instead of clearing it. Example: the current pair is 12 and "A", and setting 99,
        /// which has no account, records the error and leaves 12 and "A". Setting 0 clears the ID,
        /// the text and the saved copies.
        /// </summary>
        public Int32 OA_ParentForBuyerAccountsID
        {
            get { return _OA_ParentForBuyerAccountsID; }
            set
            {
                // An empty account text from the lookup is treated as "no such account". The
                // commit or rollback below depends only on this string.
                this._ParentForBuyerAccount = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._ParentForBuyerAccount != "")
                {
                    this._OA_ParentForBuyerAccountsID = value;
                    this._OA_ParentForBuyerAccountsIDSaved = this._OA_ParentForBuyerAccountsID;
                    this._ParentForBuyerAccountSaved = this._ParentForBuyerAccount;
                }
                else
                {
                    //Если аккаунт не существует в БД
                    if (value != 0)
                    {
                        this.ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_ParentForBuyerAccountsID]=[" + value + "]", this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                        this._OA_ParentForBuyerAccountsID = this._OA_ParentForBuyerAccountsIDSaved;
                        this._ParentForBuyerAccount = this._ParentForBuyerAccountSaved;
                    }
                    else
                    {
                        // Reached only when value is 0, so the saved copies are reset too, and a
                        // later invalid ID rolls back to the empty state rather than to an older
                        // account.
                        if (value == 0)
                        {
                            this._OA_ParentForBuyerAccountsID = 0;
                            this._ParentForBuyerAccount = "";
                            this._OA_ParentForBuyerAccountsIDSaved = this._OA_ParentForBuyerAccountsID;
                            this._ParentForBuyerAccountSaved = this._ParentForBuyerAccount;
                        }
                    }
                }
            }
        }

        public string ParentForBuyerAccount
        {
            get { return this._ParentForBuyerAccount; }
            set
            {
                // The text is trimmed before the lookup, and a returned ID of 0 means no account
                // has that text. The ID field is overwritten by the lookup before validation, and
                // the else branch restores it on failure.
                this._OA_ParentForBuyerAccountsID = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._OA_ParentForBuyerAccountsID != 0)
                {
                    this._ParentForBuyerAccount = value.Trim();
                    this._OA_ParentForBuyerAccountsIDSaved = this._OA_ParentForBuyerAccountsID;
                    this._ParentForBuyerAccountSaved = this._ParentForBuyerAccount;
                }
                else
                {
                    //Если аккаунт не существует в БД
                    if (value.Trim() != "")
                    {
                        // The error message carries the trimmed text that was not found, plus
                        // RecordVisualizer() output to identify this record.
                        this.ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Parent account of buyer</T>=[" + value.Trim() + "]", this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                        this._OA_ParentForBuyerAccountsID = this._OA_ParentForBuyerAccountsIDSaved;
                        this._ParentForBuyerAccount = this._ParentForBuyerAccountSaved;
                    }
                    else
                    {
                        // A blank or whitespace-only value clears the pair and its saved copies,
                        // mirroring the ID setter's handling of 0.
                        if (value.Trim() == "")
                        {
                            this._OA_ParentForBuyerAccountsID = 0;
                            this._ParentForBuyerAccount = "";
                            this._OA_ParentForBuyerAccountsIDSaved = this._OA_ParentForBuyerAccountsID;
                            this._ParentForBuyerAccountSaved = this._ParentForBuyerAccount;
                        }
                    }
                }
            }
        }

        public Int32 OA_IncomesAccountForSupplyID
        {
            get { return _OA_IncomesAccountForSupplyID; }
            set
            {
                // The ID is zeroed first, so a failed lookup never leaves the previous account ID
                // in place. The new ID is kept only when its account text comes back non-empty.
                // The remaining account pairs below follow the same ID-then-text pattern without
                // saved copies.
                this._OA_IncomesAccountForSupplyID = 0;
                this._IncomesAccountForSupply = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._IncomesAccountForSupply != "")
                {
                    this._OA_IncomesAccountForSupplyID = value;
                }
            }
        }

        public string IncomesAccountForSupply
        {
            get { return this._IncomesAccountForSupply; }
            set
            {
                // This setter assigns through the ID property, which looks up the text again for
                // the ID it finds. The input text is then stored regardless of the result, so an
                // unknown name such as "X" leaves ID 0 while IncomesAccountForSupply still reads
                // "X".
                this.OA_IncomesAccountForSupplyID = MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._IncomesAccountForSupply = value.Trim();
            }
        }

        public Int32 OA_IncomesAccountForZeroVATID
        {
            get { return this._OA_IncomesAccountForZeroVATID; }
            set
            {
                // The same pattern applies here: zero the ID, read the account text for the
                // requested ID, and keep the ID only if that text is non-empty.
                this._OA_IncomesAccountForZeroVATID = 0;
                this._IncomesAccountForZeroVAT = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._IncomesAccountForZeroVAT != "")
                {
                    this._OA_IncomesAccountForZeroVATID = value;
                }
            }
        }

        public string IncomesAccountForZeroVAT
        {
            get { return this._IncomesAccountForZeroVAT; }
            set
            {
                // As with the supply income account, the trimmed input overwrites whatever text
                // the ID property stored, even when the resolved ID is 0.
                this.OA_IncomesAccountForZeroVATID = MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._IncomesAccountForZeroVAT = value.Trim();
            }
        }

       public Int32 OA_IncomesAccountForUntaxedID
        {
            get { return this._OA_IncomesAccountForUntaxedID; }
            set
            {
                // The ID is reset to 0 before the lookup, so an ID with no account ends as 0 and
                // the text holds whatever the lookup returned.
                this._OA_IncomesAccountForUntaxedID = 0;
                this._IncomesAccountForUntaxed = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._IncomesAccountForUntaxed != "")
                {
                    this._OA_IncomesAccountForUntaxedID = value;
                }
            }
        }

        public string IncomesAccountForUntaxed
        {
            get { return this._IncomesAccountForUntaxed; }
            set
            {
                // The ID is resolved from the trimmed text via the ID property, and the trimmed
                // input is then kept as the displayed text.
                this.OA_IncomesAccountForUntaxedID = MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._IncomesAccountForUntaxed = value.Trim();
            }
        }

        public Int32 OA_ExpenseAccountForFreeSupplyID
        {
            get { return _OA_ExpenseAccountForFreeSupplyID; }
            set
            {
                // A non-empty account text is the only condition for accepting the new ID, and
                // otherwise the field stays 0.
                this._OA_ExpenseAccountForFreeSupplyID = 0;
                this._ExpenseAccountForFreeSupply = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._ExpenseAccountForFreeSupply != "")
                {
                    this._OA_ExpenseAccountForFreeSupplyID = value;
                }
            }
        }

        public string ExpenseAccountForFreeSupply
        {
            get { return this._ExpenseAccountForFreeSupply; }
            set
            {
                // An unknown account text yields ID 0 through GetIntValue, yet the text field
                // still keeps the trimmed input.
                this.OA_ExpenseAccountForFreeSupplyID = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._ExpenseAccountForFreeSupply = value.Trim();
            }
        }

        public int OA_ExpenseForWriteOffAccountsID
        {
            get { return this._OA_ExpenseForWriteOffAccountsID; }
            set
            {
                // The ID field is cleared before the lookup so that a missing account cannot leave
                // a stale ID.
                this._OA_ExpenseForWriteOffAccountsID = 0;
                this._ExpenseForWriteOffAccount = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._ExpenseForWriteOffAccount != "")
                {
                    this._OA_ExpenseForWriteOffAccountsID = value;
                }
            }
        }

        public string ExpenseForWriteOffAccount
        {
            get { return this._ExpenseForWriteOffAccount; }
            set
            {
                // The lookup matches the trimmed text as a Unicode literal with doubled quotes,
                // and the trimmed input is stored afterwards.
                this.OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._ExpenseForWriteOffAccount = value.Trim();
            }
        }

        public int OA_PayableVATAccountsID
        {
            get { return this._OA_PayableVATAccountsID; }
            set
            {
                // The ID is accepted only if OA_Accounts returns a non-empty account text for it.
                this._OA_PayableVATAccountsID = 0;
                this._PayableVATAccount = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._PayableVATAccount != "")
                {
                    this._OA_PayableVATAccountsID = value;
                }
            }
        }

        public string PayableVATAccount
        {
            get { return this._PayableVATAccount; }
            set
            {
                // The property setter re-reads the text for the resolved ID. The next line then
                // replaces it with the trimmed input.
                this.OA_PayableVATAccountsID = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._PayableVATAccount = value.Trim();
            }
        }

        public int OA_PayableExciseAccountsID
        {
            get { return this._OA_PayableExciseAccountsID; }
            set
            {
                // The ID is zeroed first, and the requested value is kept only when its account
                // text exists.
                this._OA_PayableExciseAccountsID = 0;
                this._PayableExciseAccount = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._PayableExciseAccount != "")
                {
                    this._OA_PayableExciseAccountsID = value;
                }
            }
        }

        public string PayableExciseAccount
        {
            get { return this._PayableExciseAccount; }
            set
            {
                // Resolving goes through the ID property, so both fields are updated there before
                // the trimmed input is written over the text.
                this.OA_PayableExciseAccountsID = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._PayableExciseAccount = value.Trim();
            }
        }

        public Int32 OA_ExpenseAccountForFixedAssetWriteOffID
        {
            get { return this._OA_ExpenseAccountForFixedAssetWriteOffID; }
            set
            {
                // This is the last account pair: clear the ID, fetch the text, and commit the ID
                // only on a non-empty text.
                this._OA_ExpenseAccountForFixedAssetWriteOffID = 0;
                this._ExpenseAccountForFixedAssetWriteOff = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (this._ExpenseAccountForFixedAssetWriteOff != "")
                {
                    this._OA_ExpenseAccountForFixedAssetWriteOffID = value;
                }
            }
        }

        public string ExpenseAccountForFixedAssetWriteOff
        {
            get { return this._ExpenseAccountForFixedAssetWriteOff; }
            set
            {
                // An unknown text leaves ID 0 but keeps the typed text for display.
                this.OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                this._ExpenseAccountForFixedAssetWriteOff = value.Trim();
            }
        }
        #endregion Счета
        
        /// <summary>
        /// Amount, VAT and Excise have no setters. Their backing fields change only from inside the
        /// class.
        /// </summary>
        public double Amount
        {
            get { return this._Amount; }
        }

        public double VAT
        {
            get { return this._VAT; }
        }

        public double Excise
        {
            get { return this._Excise; }
        }

        public int OA_SalePriceTypesID
        {
            get { return this._OA_SalePriceTypesID; }
            set 
            {
                DataTable TableWork = new DataTable();
                // The ID and description are taken from the returned row rather than from value.
                // When no row matches, both are cleared to 0 and "".
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value, TableWork, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
                if (TableWork.Rows.Count > 0)
                {
                    this._OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(TableWork.Rows[0]["OA_SalePriceTypesID"].ToString());
                    this._SalePriceType = MyDORVOTRO_Tools.GetStringValue(TableWork.Rows[0]["Description"].ToString());
                }
                else
                {
                    this._OA_SalePriceTypesID = 0;
                    this._SalePriceType = "";
                }
                // ResetPrices runs on every assignment, even if the type is unchanged and even
                // when the lookup failed and the type is now 0. The field is assigned first, so
                // ResetPrices receives the type just stored.
                TableWork = null;
                //================
                ResetPrices(this._OA_SalePriceTypesID, GalmeBex.SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                //================
            }
        }
         
        public string SalePriceType
        {
            get { return this._SalePriceType; }
            set
            {
                DataTable TableWork = new DataTable();
                // The description is matched exactly, as a Unicode literal with doubled single
                // quotes, and both fields are refilled from the row that matches.
                this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + value.Replace("'", "''") + "'", TableWork, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans);
                if (TableWork.Rows.Count > 0)
                {
                    this._OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(TableWork.Rows[0]["OA_SalePriceTypesID"].ToString());
                    this._SalePriceType = MyDORVOTRO_Tools.GetStringValue(TableWork.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                // As with the ID setter, prices are recalculated unconditionally after the fields
                // are updated.
                TableWork = null;
                //================
                ResetPrices(this._OA_SalePriceTypesID, GalmeBex.SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                //================
            }
        }

        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                // The transaction number follows the document number only while the two agree. For
                // example, with document 15 and transaction "15", setting 16 also makes the
                // transaction "16". A transaction text that does not convert to 15 is left
                // untouched. The comparison uses the old _DocumentNumber, so this check must run
                // before the field is overwritten.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }

        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            // Environment.NewLine sequences are stripped so the number stays on one line. A bare
            // line-feed that differs from Environment.NewLine is not removed.
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }

        public Int32 PageCount
        {
            get 
            {
                // The paging figures live in the first read descriptor, which ReadDataFromDatabase
                // fills during a list load. An empty descriptor array yields 0.
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return this.MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        public Int32 RowCount
        {
            get 
            {
                // This reads the same first descriptor as PageCount, so the figure reflects the
                // most recent ListFillData or ListRefresh call.
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return this.MySaveDataToDatabaseForList[0].RowCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region // List methods & Properties
        //===========================================
        public DataTable GetDataTable(DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", Int32 PageNumber = 0)
        {
            //=============================================================
            DataTable pDataTable = new DataTable();
            //=============================================================
            this.ListFillData(pActiveDataBase, ref pDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            //=============================================================
            return pDataTable;
            //=============================================================
        }
        //===========================================
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, Int32 PageNumber = 0) // Set arguments for data filling
        {
            //=============================================================
            this.ActiveDatabase = pActiveDataBase;
            //=============================================================
            if (GetRelatedTableInfo == true)
            {
                // When related rows are requested, index 0 describes the header view and index 1
                // describes the items view. Both arrays are sized together because
                // ReadDataFromDatabase pairs each descriptor with the table at the same index.
                this.MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                this.WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                this.MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                this.WorkingDataTableForList = new DataTable[1];
            }
            //=============================================================
            this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            // ListRefresh replaces this WHERE text with the permission-filtered form of
            // Filter_String, so the value set here does not reach the query as is.
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            //================
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // The TOP count and the page number are passed to ReadDataFromDatabase with the header
            // descriptor, and the item descriptor gets neither.
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            //================
            if (GetRelatedTableInfo == true)
            {
                // Item rows come from ViewOA_SupplyOperationItems, keyed by OA_ManagerialEntriesID
                // and flagged as not for update, so this descriptor is only read.
                this.MySaveDataToDatabaseForList[1].TableName = "ViewOA_SupplyOperationItems";
                this.MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                this.MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            //=============================================================
            return this.ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
            //=============================================================
        }
        //===========================================
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            //=============================================================
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            //=============================================================
            // 20140627 <ACCESS_RIGTH_15>
            if (this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName) == false)
            {
                // Например, уровень доступа к BIN = 0, тогда таблица и View станут недоступыми.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // When the view is readable, the caller's filter passes through GetViewPermission.
                // When it is not, the constant-false condition 1=2 still returns the view's
                // columns but no rows.
                this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
            }
            //=============================================================
            if (GetRelatedTableInfo == true)
            {
                // SQL Server Compact has no views, so the view's SQL is read from OA_Views and
                // nested as a derived table aliased with the view name. The item filter then
                // selects header IDs through the same permission-filtered WHERE as the header
                // query.
                if (this.ActiveDatabase.isDBCompactEdition == true)
                {
                    String TempViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans);
                    this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM (" + TempViewDeclaration + ") AS " + this.ViewName + " " + this.MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    // On the server the view is referenced directly. The resulting filter has the
                    // form WHERE <ID> IN (SELECT <ID> FROM <view> <header WHERE>), so only items
                    // of visible headers are read.
                    this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM " + this.ViewName + " " + this.MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Items are ordered by the header ID so that the rows of each header come back
                // together.
                this.MySaveDataToDatabaseForList[1].ORDERBY_String = this.MyDORVOTRO_Tools.GlueORDERBY(this.IDFieldName);
            }
            //=============================================================
            if (this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion) == false)
            {
                // The error is recorded with the tool's last error number, description and command
                // before the recovery read below overwrites them.
                this.ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                //=============================================================
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // A second read with 1=2 and no ORDER BY gives the caller an empty table with the
                // expected columns instead of stale or missing data. The try block guards the
                // assignment if that read also leaves index 0 unusable. The method still returns
                // false.
                this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion);
                //=============================================================
                try { ListDataTable = this.WorkingDataTableForList[0]; }
                catch { }
                //=============================================================
                return false;
            }
            //=============================================================
            ListDataTable = this.WorkingDataTableForList[0];
            //=============================================================
            if (GetRelatedTableInfo == true)
            {
                // ListDataSet is built only when the item descriptor exists, because
                // fillAdditionalFields indexes WorkingDataTableForList[1].
                fillAdditionalFields(ref ListDataTable);
            }
            //=============================================================
            return true;

        }


        //===========================================
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // The working tables themselves are renamed, and ListDataTable refers to
            // WorkingDataTableForList[0], so the caller's table is renamed as well. Copies go into
            // ListDataSet because a DataTable can belong to only one DataSet, which leaves the
            // working tables free for the next refresh.
            this.ListDataSet = new DataSet();
            this.WorkingDataTableForList[0].TableName = "SupplyOperations";
            this.WorkingDataTableForList[1].TableName = "SupplyOperationsItems";
            this.ListDataSet.Tables.Add(this.WorkingDataTableForList[0].Copy());
            this.ListDataSet.Tables.Add(this.WorkingDataTableForList[1].Copy());
        }
        //===========================================
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, Int32 ID_Values) // Повторное заполнение информации по заданному заполненному ранее List
        {
            //=============================================================
            this.MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
         
        //===========================================
        #endregion

        #region // Public methods

        public bool Get(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Get and GetByID do the same thing. The ID and the database are stored first because
            // GetProperties reads the record through ActiveDatabase using _ID.
            _ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // This is identical to Get: it loads the record in update mode, and pIgnoreError is
            // handed to GetProperties unchanged.
            _ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        
        #endregion

        #region // main private function

        private bool GetTransactionTypeForSupplyOperation()
        {
            // The transaction type is found by the class's GUID in OA_TransactionTypes. A result
            // of 0 means no matching row, or a value that GetIntValue could not convert.
            this.OA_TransactionTypesID = this.MyDORVOTRO_Tools.GetIntValue(this.MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans).ToString());
            if (this.OA_TransactionTypesID == 0)
            {
                // The error is logged under the method name GetProperties, and false tells the
                // caller that no transaction type could be assigned.
                this.ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Supply operations ([GUID]='" + this.GUID + "') !", this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }
         
        #endregion
    }
    // ---------------
    #endregion
 }
