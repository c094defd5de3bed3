/*
 * Records external document references on an existing transaction row (VAT, waybill and tax
 * document identifiers and numbers), and defines the event arguments that report a completed
 * transaction action. Each setter first looks up the row's key through GetValue. It uses the
 * connections and open transaction objects of the DataBase it is given. It returns false when that
 * lookup yields an empty string. Otherwise it issues one UPDATE through RunSQLCommand and returns
 * that call's result. The setters use only the MyDORVOTRO_Tools helper and the DataBase passed in,
 * so they read and write within whatever transaction that object currently holds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using GalmeBex;

namespace OA_BusinessObject
{
    public partial class Transaction : IDisposable
    {
        #region "Public Variables"

        /// <summary>
        /// Names of the read view, the base table and its key column; they are public fields
        /// callers can reassign, but the setters below name [OA_Transactions] and
        /// [OA_TransactionsID] literally and do not read these.
        /// </summary>
        public string ViewName = "ViewOA_Transactions";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        public DataTable EntriesListView = new DataTable();
        public DataTable EntriesFieldsDataTable = new DataTable();
        public DataTable EntriesDataTable = new DataTable();
        public DataTable ParametersView = new DataTable();
        public string ActionSource = "";

        public Currency MyCurrency = new Currency();
        public DataTable CurrencyList = new DataTable();

        public TransactionLinks TransactionLinks = new TransactionLinks();

        #endregion

        #region "Private Variables"

        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Tools MyTools = new Tools();
        private BudgetTools MyBudgetTools = new BudgetTools();
        private PurchasePlanTools MyPurchasePlanTools = new PurchasePlanTools();
        private BudgetResults MyBudgetResults = new BudgetResults();
        private OperationPeriod MyCheckOperationPeriod = new OperationPeriod();
        private DataTable DataTable_ = new DataTable();
        private DataTable FIFOLIFODataTable = new DataTable();
        private DataTable CheckStockDataTable = new DataTable();
        private DataTable MyAccountProperties = new DataTable();
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MyItemPropertiesStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        private DataTable[] MyItemProperties = new DataTable[2];
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MyAccountPropsStruct = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        private DataTable[] MyAccountProps = new DataTable[1];
        private DataTable MyManagerialEntriesCommitment = new DataTable();
        private string ForUpdateEntriesSaveNonMainEntriesID = "";
        private string ForUpdateEntriesSaveNonBalanceEntriesID = "";
        private string OA_EntriesIDForTransferWithinCostCentreGroup = "";
        private string OA_EntriesIDForInternalTurnOver = "";
        private string OA_AccountsIDForCheckProps = "";
        private string OA_AccountsIDForCheckStock = "";
        private string OA_CostCentreIDForCheckStock = "";
        private string LicenseMessage = "<T>To perform this action, you need a license [multicurrency] or [dual register currency]!</T>\n";
        private string LicenseMessage2 = "<T>To perform this action, you need a license [dual register currency]!</T>\n";
        private string CombBudgetIDs = "";
        private string CombAgreementsIDs = "";
        private string CombOA_AgreementsID = "";
        private string CombOA_ManagerialEntriesIDCommitment = "";

        #endregion

        /// <summary>
        /// Returns false without writing when no transaction has the given ID; otherwise the result
        /// is whatever RunSQLCommand reports for the single UPDATE.
        /// </summary>
        public bool SetVAT(DataBase pActiveDatabase, int OA_TransactionsID, int RS_VAT_ID, string RS_VAT_Number)
        {
            // Both the compact and the full connection and transaction objects are handed over, so
            // the lookup runs on the same connection and transaction the caller is using.
            string sTestID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // GetValue returning an empty string is the only case this check rejects; any
            // non-empty key lets the update proceed.
            if (sTestID == "") { return false; }

            // Single quotes in the number are doubled so it stays one N'...' literal, e.g. O'B-7
            // becomes O''B-7; the two IDs are ints and are concatenated directly.
            string SQLString = "UPDATE [OA_Transactions] SET [RS_VAT_ID]=" + RS_VAT_ID.ToString() + ",[RS_VAT_Number]=N'" + RS_VAT_Number.Replace("'", "''") + "'" +
                               " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString();
            return MyDORVOTRO_Tools.RunSQLCommand(SQLString, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, 0, "", "", 0, false);
        }

        /// <summary>
        /// Same existence check and single UPDATE as SetVAT, but writing the waybill ID and waybill
        /// number columns of the matching row.
        /// </summary>
        public bool SetWaybill(DataBase pActiveDatabase, int OA_TransactionsID, int RS_Waybill_ID, string RS_Waybill_Number)
        {
            string sTestID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (sTestID == "") { return false; }

            string SQLString = "UPDATE [OA_Transactions] SET [RS_Waybill_ID]=" + RS_Waybill_ID.ToString() + ",[RS_Waybill_Number]=N'" + RS_Waybill_Number.Replace("'", "''") + "'" +
                               " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString();
            return MyDORVOTRO_Tools.RunSQLCommand(SQLString, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, 0, "", "", 0, false);
        }

        /// <summary>
        /// Same existence check and single UPDATE as SetVAT, but writing the tax document ID and
        /// number columns of the matching row.
        /// </summary>
        public bool SetTaxDocument(DataBase pActiveDatabase, int OA_TransactionsID, int RS_TaxDocument_ID, string RS_TaxDocument_Number)
        {
            string sTestID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (sTestID == "") { return false; }

            string SQLString = "UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]=" + RS_TaxDocument_ID.ToString() + ",[RS_TaxDocument_Number]=N'" + RS_TaxDocument_Number.Replace("'", "''") + "'" +
                               " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString();
            return MyDORVOTRO_Tools.RunSQLCommand(SQLString, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, 0, "", "", 0, false);
        }
    }

    /// <summary>
    /// Handler signature for being told which action finished and which record ID it affected, both
    /// read from the event arguments.
    /// </summary>
    public delegate void AfterTransactionCompleteEventHandler(object sender, AfterTransactionCompleteEventArgs e);

    /// <summary>
    /// Holds the action and ID fixed at construction and exposes both read-only, so one handler
    /// cannot change what the next handler receives.
    /// </summary>
    public class AfterTransactionCompleteEventArgs : EventArgs
    {
        int _ID;
        GalmeBex.ActionTypeENUM _UpdateAction;

        public AfterTransactionCompleteEventArgs(GalmeBex.ActionTypeENUM UpdateAction, int ID)
        {
            this._ID = ID;
            this._UpdateAction = UpdateAction;
        }

        public int IDValue
        {
            get
            {
                return this._ID;
            }
        }

        public GalmeBex.ActionTypeENUM UpdateAction
        {
            get
            {
                return this._UpdateAction;
            }
        }
    }
}
