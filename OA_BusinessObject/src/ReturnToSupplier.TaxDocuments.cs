/*
 * Part of ReturnToSupplier that holds the instance's working state and adds a few database
 * helpers. GetDataTableBySupplierIDAndItemCode finds the newest earlier managerial entry that
 * matches a supplier's item code and returns it in the shared SellerItemDT table. GetCurrencyRate
 * turns the document-date rate of a currency into a per-unit value and stores it in Rate. SetVAT,
 * SetWaybill and SetTaxDocument each confirm that an OA_Transactions row exists and then write an
 * ID and number pair onto it. Every query passes both connections and both open transactions from
 * the given DataBase, so it runs inside whatever transaction that object holds.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Data.SqlClient;
using GalmeBex;


namespace OA_BusinessObject
{
    public partial class ReturnToSupplier : IDisposable
    {
        private string GUID = "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8";
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        private Parameters MyParameters = new Parameters();
        public DataTable ItemsView = new DataTable();
        public DataTable ItemsDataTable = new DataTable();

        /// <summary>
        /// The three arguments carry the changed amount, VAT and excise totals to a subscriber.
        /// </summary>
        public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
        public bool FillStockOfGoods = true;
        /// <summary>
        /// These names are public fields rather than constants, so a caller can change the view,
        /// table or key column on one instance.
        /// </summary>
        public string ViewName = "ViewOA_ReturnToSupplierOperations";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        public Transaction BOTransaction = new Transaction();
        private Account MyAccount = new Account();
        private FixedAssets MyFixedAssets = new FixedAssets();

        //для транзакции начало
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[IsStartBalance],[SellerID],[SupplierID],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[SupplierAddress],[Receiver],[ReceiverAddress],[OA_CostCentreID],[Amount],[OA_ParentAccountOfSupplierID],[OA_PurchasedItemReturnAccountID],[OA_ExpenseForWriteOffAccountsID],[OA_ExpenseAccountForFixedAssetWriteOffID],[OA_PayedVATAccountID],[OA_PayedExciseAccountsID],[OA_CurrenciesID],[Rate],[IsRateFixed],[ReceiverAddressID],[SupplierAddressID],[VAT],[Excise],[RS_Waybill_ID],[RS_Waybill_Number],[RS_VAT_ID],[RS_VAT_Number],[RS_TaxDocument_ID],[RS_TaxDocument_Number],[DebitorCreditorVATType],[OwnerVATType],[DueDate],[OA_StatusID] FROM OA_Transactions";

        /// <summary>
        /// Only the arrays are allocated here, so all five structs hold default values and all five
        /// WorkingDataTable slots stay null until something assigns them.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
        private DataTable[] WorkingDataTable = new DataTable[5];

        // для солидации многих записей
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        /// <summary>
        /// Like the arrays above, both parent-table slots start as null.
        /// </summary>
        private DataTable[] WorkingDataTableForParent = new DataTable[2];

        /// <summary>
        /// One instance shared across calls: the item lookup fills this table and returns it, so a
        /// reference a caller kept earlier will see the rows of later lookups.
        /// </summary>
        private DataTable SellerItemDT = new DataTable();

        //для транзакции окончание
        #region используется только для регистрации документа
        private DPCCstruct MyDPCCstruct = new DPCCstruct();
        private AccountBalances MyAccountBalances = new AccountBalances();
        private DataTable AccountDatatable = new DataTable();
        private Owner MyOwner = new Owner();
        #endregion
        #region используется только при регистрации документа(второй раз)
        private Tools MyTools = new Tools();
        private Transaction MyTransaction = new Transaction();
        private Item MyItem = new Item();
        private StockUnits MyStockUnit = new StockUnits();

        #endregion

        //для товара
        private Currency MyCurrency = new Currency();

        /// <summary>
        /// Finds the most recent use of this supplier item code in earlier entries of the same
        /// supplier. The query takes TOP(1) after ordering by TransactionDate descending and then
        /// by transaction ID descending. For example, two entries from the same date in
        /// transactions 40 and 57 give the one from 57. Entries whose OA_TransactionsID equals ID
        /// are excluded, as are entries with no positive OA_ItemsID. Single quotes in the code are
        /// doubled so the value stays inside its N'' literal. The columns give our item, stock unit
        /// and stock account together with the stored price, quantity, VAT and excise.
        /// </summary>
        public DataTable GetDataTableBySupplierIDAndItemCode(int SupplierID, string SupplierItemCode, DataBase pActiveDatabase)
        {
            //заполняем таблицу данными
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP(1) " +
                "[OA_ManagerialEntries].[OA_ItemsID]" +
                ",[OA_ManagerialEntries].[OA_StockUnitsID]" +
                ",[OA_ManagerialEntries].[Item] AS [Seller item]" + //партнера на нашей системе
                ",[OA_ManagerialEntries].[Unit] AS [Seller unit]" +//единица измерения поставщика на нашей системе
                ",[OA_ManagerialEntries].[Amount]" +
                ",[OA_ManagerialEntries].[Price]" +
                ",[OA_ManagerialEntries].[Excise]" +
                ",[OA_ManagerialEntries].[ExciseRate]" +
                ",[OA_ManagerialEntries].[Quantity]" +
                ",[OA_ManagerialEntries].[VAT]" +
                ",[OA_ManagerialEntries].[VATRate]" +
                ",[OA_ManagerialEntries].[FreeSupply] AS [Free supply]" + //бесплатная поставка
                ",[OA_ManagerialEntries].[SupplierItemVATType]" +
                ",[OA_Items].[Code] AS [Item code]" +//код нашего товара
                ",[OA_Items].[Name] AS [Item name]" +//наименование нашего товара
                ",[OA_Items].[ItemType] AS [Item type]" +//тип нашего товара
                ",[OA_Items].[VATType] AS [VAT type]" +
                ",[OA_StockUnits].[Unit] AS [Stock unit]" +//основная единица измерения нашего товара
                ",[OA_Accounts].[OA_AccountsID]" +
                ",[OA_Accounts].[Account]" +//i.e. 13.01
                "FROM [OA_Transactions] RIGHT JOIN ([OA_Accounts] RIGHT JOIN ([OA_Items] RIGHT JOIN ([OA_StockUnits] RIGHT JOIN [OA_ManagerialEntries] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ManagerialEntries].[OA_StockUnitsID])ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID])ON [OA_Accounts].[OA_AccountsID]=[OA_Items].[OA_AccountsID])ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]" +
                "WHERE [OA_ManagerialEntries].[OA_ItemsID]>0 AND [OA_ManagerialEntries].[OA_ItemsID] IS NOT NULL AND [OA_ManagerialEntries].[OA_TransactionsID]<>" + ID.ToString() + "AND [OA_ManagerialEntries].[ItemCode]=N'" + SupplierItemCode.Replace("'", "''") + "' AND [OA_Transactions].[SupplierID]=" + SupplierID.ToString() + " ORDER BY [OA_Transactions].[TransactionDate] DESC,[OA_Transactions].[OA_TransactionsID] DESC", SellerItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // The shared field itself is returned, not a copy.
            return SellerItemDT;
        }
        /// <summary>
        /// Reads the rate for NewValue on _DocumentDate and, when the currency is quoted per
        /// several units, divides it down to a single unit. For example, a rate of 25.0 with
        /// NumberOfUnits 100 leaves Rate at 0.25. A NumberOfUnits of zero keeps the raw rate, which
        /// avoids dividing by zero.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            // This local Currency hides the MyCurrency field and is disposed before the method
            // returns.
            Currency MyCurrency = new Currency();
            Rate = MyCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            if (MyCurrency.NumberOfUnits != 0)
            {
                Rate = Rate / MyCurrency.NumberOfUnits;
            }
            MyCurrency.Dispose();
            MyCurrency = null;
        }

        /// <summary>
        /// Writes the VAT ID and number onto one transaction. The lookup returns an empty string
        /// when no row has that ID, and the method then returns false without running the update.
        /// Otherwise the result of the UPDATE command is returned. Quotes in the number are doubled
        /// for its N'' literal.
        /// </summary>
        public bool SetVAT(DataBase pActiveDatabase, Int32 OA_TransactionsID, Int32 RS_VAT_ID, String RS_VAT_Number)
        {
            string _OA_TransactionsID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (_OA_TransactionsID == "") return false;
            return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_VAT_ID]=" + RS_VAT_ID.ToString() + ",[RS_VAT_Number]=N'" + RS_VAT_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Uses the same check-then-update steps as SetVAT, but writes RS_Waybill_ID and
        /// RS_Waybill_Number instead. It returns false when the transaction row is absent.
        /// </summary>
        public bool SetWaybill(DataBase pActiveDatabase,Int32 OA_TransactionsID, Int32 RS_Waybill_ID, String RS_Waybill_Number)
        {
            string _OA_TransactionsID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (_OA_TransactionsID == "") return false;
            return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_Waybill_ID]=" + RS_Waybill_ID.ToString() + ",[RS_Waybill_Number]=N'" + RS_Waybill_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Uses the same check-then-update steps again, this time for RS_TaxDocument_ID and
        /// RS_TaxDocument_Number. Only the row with the exact OA_TransactionsID given is touched.
        /// </summary>
        public bool SetTaxDocument(DataBase pActiveDatabase,Int32 OA_TransactionsID, Int32 RS_TaxDocument_ID, String RS_TaxDocument_Number)
        {
            string _OA_TransactionsID = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (_OA_TransactionsID == "") return false;
            return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]=" + RS_TaxDocument_ID.ToString() + ",[RS_TaxDocument_Number]=N'" + RS_TaxDocument_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

        }
    }
}
