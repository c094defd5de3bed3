/*
 * Part of AcceptOperation: it holds the working tables and helper objects for one accept
 * operation, and it writes external document references onto an existing OA_Transactions row. It
 * also recomputes per-item VAT and excise in ItemsView and fills items from an agreement through
 * PurchasePlanTools. Each Set method checks that the row exists before running its UPDATE through
 * the active database's connections and transactions. The file also defines an event-args type
 * that carries a cancel flag and a fixed reason for resetting sale prices.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using GalmeBex;
namespace OA_BusinessObject
{
    public partial class AcceptOperation : IDisposable
    {
        private string GUID = "DBE6D069-453E-4DB5-A010-D528DD66227D";
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        public DataTable ItemsView = new DataTable();
        public DataTable ItemsDataTable = new DataTable();
        public DataTable InvoiceExpensesItemsDataTable = new DataTable();
        public DataTable InvoiceExpensesItemsView = new DataTable();

        public string ViewName = "ViewOA_AcceptOperations";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        public Transaction BOTransaction = new Transaction();

        private Account MyAccount = new Account();

        /// <summary>
        /// Lists every column to be loaded from OA_Transactions and has no WHERE clause.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[TransactionDate],[DocumentDate],[IsStartBalance],[SellerID],[SupplierID],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[SupplierAddress],[Receiver],[ReceiverAddress],[OA_CostCentreID],[OA_AgreementsID],[Amount],[RedistributableInvoiceExpense],[OA_ParentAccountForSellerID],[OA_PayedVATAccountID],[OA_PayedExciseAccountID],[OA_IncomeTaxAccountID],[OA_IncomeTaxExpenseAccountID],[OA_AccumulatedPensionAccountID],[OA_AccumulatedPensionExpenseAccountID],[OA_IncomeAccountForFreeSupplyID],[OA_CurrenciesID],[Rate],[IsRateFixed],[ReceiverAddressID],[SupplierAddressID],[VAT],[Excise],[RS_Waybill_ID],[RS_Waybill_Number],[RS_VAT_ID],[RS_VAT_Number],[RS_TaxDocument_ID],[RS_TaxDocument_Number],[DebitorCreditorVATType],[OwnerVATType],[DueDate],[OA_StatusID],[ExpenseSharingType] FROM OA_Transactions";
        /// <summary>
        /// Seven slots whose elements stay null until they are assigned. WorkingDataTable below has
        /// the same length.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[7];
        private DataTable[] WorkingDataTable = new DataTable[7];
        /// <summary>
        /// Two slots, with the same length as WorkingDataTableForParent.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        private DataTable[] WorkingDataTableForParent = new DataTable[2];

        Owner MyOwner = new Owner();

        Tools MyTools = new Tools();
        Transaction MyTransaction = new Transaction();
        Item MyItem = new Item();
        FixedAssets MyFixedAssets = new FixedAssets();
        StockUnits MyStockUnit = new StockUnits();
        Currency MyCurrency = new Currency();

        PurchasePlanTools MyPurchasePlanTools = new PurchasePlanTools();

        /// <summary>
        /// Returns false without writing anything when no OA_Transactions row has this ID.
        /// Otherwise it returns RunSQLCommand's result. The ID goes into the SQL as integer text.
        /// The number goes in as an N'...' literal with single quotes doubled, so "A'1" becomes
        /// N'A''1'. A null RS_VAT_Number throws at Replace.
        /// </summary>
        public bool SetVAT(DataBase pActiveDatabase,
                                  int OA_TransactionsID,
                                  int RS_VAT_ID,
                                  string RS_VAT_Number)
        {
            // GetValue returning an empty string is treated as "row not found", which is the only
            // case that skips the update.
            string TestValue = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (TestValue == "")
            {
                return false;
            }
            else
            {
                return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_VAT_ID]=" + RS_VAT_ID.ToString() + ",[RS_VAT_Number]=N'" + RS_VAT_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Same existence check and quoting as SetVAT, but for the waybill ID and number columns.
        /// </summary>
        public bool SetWaybill(DataBase pActiveDatabase,
                                  int OA_TransactionsID,
                                  int RS_Waybill_ID,
                                  string RS_Waybill_Number)
        {
            string TestValue = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (TestValue == "")
            {
                return false;
            }
            else
            {
                return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_Waybill_ID]=" + RS_Waybill_ID.ToString() + ",[RS_Waybill_Number]=N'" + RS_Waybill_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            }
        }
        /// <summary>
        /// Same existence check and quoting as SetVAT, but for the tax document ID and number
        /// columns.
        /// </summary>
        public bool SetTaxDocument(DataBase pActiveDatabase,
                                  int OA_TransactionsID,
                                  int RS_TaxDocument_ID,
                                  string RS_TaxDocument_Number)
        {
            string TestValue = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (TestValue == "")
            {
                return false;
            }
            else
            {
                return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]=" + RS_TaxDocument_ID.ToString() + ",[RS_TaxDocument_Number]=N'" + RS_TaxDocument_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Each row gets AcceptOperation.VATRate only when the owner, the item's "Item VAT type"
        /// and the debitor/creditor VAT type are all 0. For example, owner 0, item 1 and debitor 0
        /// gives 0.
        /// </summary>
        public void RecalculateVATRate()
        {
            foreach (DataRow row in ItemsView.Rows)
            {
                // The item VAT type is read as a string from the cell and parsed by GetIntValue.
                row["VATRate"] = OwnerVATType == 0 && MyDORVOTRO_Tools.GetIntValue(row["Item VAT type"].ToString()) == 0 && DebitorCreditorVATType == 0 ? AcceptOperation.VATRate : 0;
            }
        }

        /// <summary>
        /// Touches only rows whose ExciseRate, parsed by GetDoubleValue, is nonzero. Rows with a
        /// zero rate are left as they are.
        /// </summary>
        public void RecalculateExcise()
        {
            foreach (DataRow row in ItemsView.Rows)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(row["ExciseRate"].ToString(), 8) != 0)
                {
                    // Assigning a DataRow column raises the table's column-change events even when
                    // the value stays the same. Any handler attached to ItemsView therefore runs
                    // again for this row.
                    row["OA_StockUnitsID"] = row["OA_StockUnitsID"];
                }
            }
        }

        /// <summary>
        /// Carries the four totals (amount, redistributable invoice expense, VAT and excise) as
        /// doubles.
        /// </summary>
        public delegate void TotalsChange(double _Amount, double _RedistributableInvoiceExpense, double _VAT, double _Excise);
        /// <summary>
        /// Passes the work to PurchasePlanTools with the active database, ItemsView, this
        /// operation's ID and its cost centre ID and name. It returns that call's result.
        /// MatchItems defaults to false.
        /// </summary>
        public bool FillItemsByAgreement(int pOA_AgreementsID, string pAgreementNumber, bool MatchItems = false)
        {
            return MyPurchasePlanTools.FillItemsByAgreement(ActiveDatabase, ItemsView, pOA_AgreementsID, pAgreementNumber, ID,MatchItems,_OA_CostCentreID,_CostCentreName);
        }
    }
    /// <summary>
    /// Handler signature for the notice sent before prices are reset; it receives
    /// BeforeAcceptResetPricesEventArgs.
    /// </summary>
    public delegate void BeforeAcceptResetPricesEventHandler(object sender, BeforeAcceptResetPricesEventArgs e);

    /// <summary>
    /// Both values are set by the constructor. Only Cancel has a setter, so a handler can change
    /// the cancel flag while the reason stays fixed for the event's lifetime.
    /// </summary>
    public class BeforeAcceptResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        public BeforeAcceptResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
        {
            _Cancel = Cancel;
            _ResetSalePriceReason = ResetSalePriceReason;
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
        public SalePriceChangingReasonENUM ResetSalePriceReason
        {
            get { return _ResetSalePriceReason; }
        }
    }

}
