/*
 * Builds SQL text that checks agreements against their status and against the sums booked on them,
 * logs an error for each over-committed agreement, and reconciles an agreement's item lines with
 * the quantities and amounts already accepted. FillItemsByAgreement is the main path. It reads the
 * agreement header, its item lines, the entries of earlier accept operations and their sellers in
 * one batch. It then folds these into a working table keyed by item and cost centre and subtracts
 * what has been accepted. Depending on its flag, it either validates the current operation against
 * the remaining balance or writes that balance into the caller's view. Every problem is reported
 * through ActiveDatabase.ErrorAdd rather than thrown, so callers read the boolean result and the
 * database's error list.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;

namespace OA_BusinessObject
{
    public class PurchasePlanTools
    {
        /// <summary>
        /// Shared helper for batched reads, value conversion and error details; ErrorDescription
        /// and ErrorCommand are read from it after a read, so its state carries over between calls
        /// on this instance.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Used only for StockRegisterRateDifference, which converts quantities between two stock
        /// units of one item when lines are merged or subtracted.
        /// </summary>
        private Item MyItem = new Item();

        /// <summary>
        /// Releases both helper objects through the protected overload; disposing: false is never
        /// used by the shown code, so both helpers are always disposed together.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyDORVOTRO_Tools.Dispose();
                MyItem.Dispose();
            }
        }

        /// <summary>
        /// Normalises a comma-separated ID list so that only integer text is spliced into the IN
        /// clauses below; for example " 12, +7" becomes "12,7".
        /// </summary>
        private static string FormatIDList(string IDList)
        {
            // Null, empty or blank input is returned unchanged, so callers then build an IN ()
            // clause with nothing in it.
            if (string.IsNullOrWhiteSpace(IDList)) return IDList;
            // Each token is parsed with the invariant culture; a non-numeric or empty token such
            // as the middle of "1,,2" throws FormatException to the caller instead of being passed
            // into the SQL.
            return string.Join(",", IDList.Split(',').Select(id => int.Parse(id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Returns a query listing the agreements in the given ID list whose OA_StatusID is set and
        /// greater than 2; the list is matched against OA_AgreementsID despite the parameter's
        /// name, and an empty result means none of them is in such a status.
        /// </summary>
        public string GetSQLForCheckAgreementStatus(string CombOA_ManagerialEntriesID)
        {
            CombOA_ManagerialEntriesID = FormatIDList(CombOA_ManagerialEntriesID);
            string SQLCommand = "";
            SQLCommand = "SELECT " +
                              "[OA_Agreements].[OA_AgreementsID]," +
                              "[OA_Agreements].[OA_StatusID]," +
                              "[OA_Agreements].[DocumentNumber] AS [AgreementDocumentNumber] " +
                         "FROM [OA_Agreements] " +
                         "WHERE [OA_Agreements].[OA_AgreementsID] IN (" + CombOA_ManagerialEntriesID + ") AND " +
                              "([OA_Agreements].[OA_StatusID] IS NOT NULL AND [OA_Agreements].[OA_StatusID]>2)";
            return SQLCommand;
        }

        /// <summary>
        /// For each row of ComitmentDT, re-reads the agreement's booked totals and header and adds
        /// error 51301 showing agreement amount, actual amount and the row's own Amount as the
        /// difference; the rows are expected to carry OA_AgreementsID and Amount, as the query from
        /// GetSQLForCheckAgreementActual yields.
        /// </summary>
        public void MinusAgreementActualVisualization(DataBase ActiveDatabase, DataTable ComitmentDT, string TransactionMessage)
        {
            try
            {
                DORVOTRO_Tools.SaveDataToDatabasestruct[] SaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                DataTable[] dtRead = new DataTable[2];
                // The two-slot query array and result array are reused on every row, so each
                // iteration overwrites the previous agreement's SQL and results.
                for (int i = 0; i < ComitmentDT.Rows.Count; i++)
                {
                    // Sums absolute Equivalent and Stock over entries of non-delayed transactions
                    // for this agreement; ABS makes credits and debits both count as consumption.
                    SaveDataToDatabase[0].SQL_SELECT_String = " SELECT " +
                                                                   "SUM(ABS([Equivalent])) AS [Amount]," +
                                                                   "SUM(ABS([Stock])) AS [Quantity] " +
                                                              " FROM [OA_Transactions] " +
                                                                     "RIGHT JOIN [OA_Entries] " +
                                                                     " ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID] " +
                                                              "WHERE [OA_Transactions].[Delay]=0" +
                                                              " AND [OA_Entries].[OA_AgreementsID] =" + ComitmentDT.Rows[i]["OA_AgreementsID"].ToString();

                    // Reads the agreement's number, date and contracted amount for the error text.
                    SaveDataToDatabase[1].SQL_SELECT_String = " SELECT " +
                                                                      "[OA_Agreements].[Number]," +
                                                                      "[OA_Agreements].[Date]," +
                                                                      "[OA_Agreements].[Amount] " +
                                                                  "FROM [OA_Agreements] " +
                                                                  "WHERE [OA_Agreements].[OA_AgreementsID] =" + ComitmentDT.Rows[i]["OA_AgreementsID"].ToString();
                    // The first argument is passed through as -1 here and 1 in
                    // FillItemsByAgreement; the boolean result is not checked, and a failed read
                    // surfaces through the catch block below.
                    MyDORVOTRO_Tools.ReadDataFromDatabase(-1, SaveDataToDatabase, dtRead, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                    // An aggregate query without GROUP BY returns one row even when nothing
                    // matches, so in practice this hinges on the agreement row existing.
                    if (dtRead[0].Rows.Count != 0 && dtRead[1].Rows.Count != 0)
                    {
                        // Amounts are formatted through GetDoubleValue with 8 as its second
                        // argument; the <T> and <d> markers are kept verbatim in the message text
                        // handed to ErrorAdd.
                        ActiveDatabase.ErrorAdd(51301, "",
                            "<T>Amount</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dtRead[1].Rows[0]["Amount"].ToString(), 8) +
                            "] <T>Actual</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dtRead[0].Rows[0]["Amount"].ToString(), 8) +
                            "] <T>Difference</T> [" + MyDORVOTRO_Tools.GetDoubleValue(ComitmentDT.Rows[i]["Amount"].ToString(), 8) + "]" +
                            "\n<T>Agreement</T> " + dtRead[1].Rows[0]["Number"].ToString() + " [<d>" + dtRead[1].Rows[0]["Date"].ToString() + "</d>]" +
                            "\nOA_AgreementsID [" + ComitmentDT.Rows[i]["OA_AgreementsID"].ToString() + "]" +
                            "\n" + TransactionMessage, "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusAgreementActualVisualization", "JaldaDor", 0);
                    }
                }
            }
            catch (Exception ex) {             
              // Any exception is recorded with error number -1, the helper's last ErrorDescription
              // and the caller's message, and is not rethrown.
              ActiveDatabase.ErrorAdd(-1, "Error: try - MinusPurchasePlanActualDetectonCurrent", ex.Message + "\n" + MyDORVOTRO_Tools.ErrorDescription + "\n" + TransactionMessage, "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "MinusAgreementActualVisualization", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Returns agreements from the list whose contracted amount minus booked consumption is
        /// below zero. For example, an agreement of 1000 with non-delayed entries of -600 and +500
        /// gives 1000 + (-1100) = -100, so it is returned with Amount -100.
        /// </summary>
        public string GetSQLForCheckAgreementActual(string OA_AgreementsID)
        {
            // Same normalisation as the status check, so blank input gives an empty IN list here
            // too.
            OA_AgreementsID = FormatIDList(OA_AgreementsID);
            string SQLCommand = "";
            // Each inner branch yields at most one row per agreement: the contract amount as a
            // positive value and the booked total, cast to float and negated. The outer GROUP BY
            // adds the two, and only negative totals pass the final filter.
            SQLCommand = @" SELECT * 
                            FROM (
                                        SELECT SUM([Amount]) AS [Amount],[OA_AgreementsID]
                                        FROM (
                                                    SELECT SUM([OA_Agreements].[Amount]) AS [Amount],[OA_Agreements].[OA_AgreementsID] AS [OA_AgreementsID] 
                                               FROM [OA_Agreements] 
                                               WHERE [OA_Agreements].[OA_AgreementsID] IN (" + OA_AgreementsID + @") 
                                               GROUP BY [OA_Agreements].[OA_AgreementsID] 
                                               UNION 
                                               SELECT CAST(SUM(ABS([Equivalent])) AS float) * (-1) AS [Amount],[OA_Entries].[OA_AgreementsID] 
                                               FROM [OA_Transactions] 
                                                     RIGHT JOIN [OA_Entries] 
                                                      ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID] 
                                               WHERE [OA_Transactions].[Delay]=0 
                                               AND [OA_Entries].[OA_AgreementsID] IN (" + OA_AgreementsID + @") 
                                               GROUP BY [OA_Entries].[OA_AgreementsID]
                                          ) AS [Commitment]
                                          GROUP BY [OA_AgreementsID]
                                      )
                                 AS [MinusCommitment] WHERE [MinusCommitment].[Amount]<0 ";
            return SQLCommand;
        }

        /// <summary>
        /// Rebuilds the open balance of an agreement, looked up by pOA_AgreementsID when it is
        /// non-zero and otherwise by pAgreementNumber. With MatchItems false it refills ItemsView
        /// with the positive balances. With MatchItems true it checks the current operation's rows
        /// already in ItemsView against the balance. It returns false when the agreement is
        /// missing, an item check fails or a seller differs from the agreement's debitor/creditor;
        /// a failed read is only logged.
        /// </summary>
        public bool FillItemsByAgreement(DataBase ActiveDatabase, DataTable ItemsView, int pOA_AgreementsID,
            string pAgreementNumber, int OA_TransactionsIDAcceptOperation, bool MatchItems = false,
            int OA_CostCentreIDAcceptOperation = -1, string CostCentreAcceptOperation = "", int SellerIDAcceptOperation = 0)
        {
            bool ReturnVal = true;

            DORVOTRO_Tools.SaveDataToDatabasestruct[] SaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            DataTable[] dtRead = new DataTable[4];
            DataTable CollectedItems = new DataTable();
            string AgreementNumber = "";
            // Doubles single quotes so the number can sit inside an N'...' literal; a null number
            // becomes an empty string.
            string SafeAgreementNumber = (pAgreementNumber ?? "").Replace("'", "''");

            #region READ DATA FROM DATABASE
            // Query 0: the agreement header with its debitor/creditor; its first row drives the
            // not-found check, AgreementNumber and the seller comparison.
            SaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_Agreements].[OA_AgreementsID],[OA_Agreements].[Number],[OA_Agreements].[OA_DebitorCreditorID], " +
                                                               "[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[VATType],[OA_DebitorCreditor].[IncomeTax],[OA_DebitorCreditor].[AccumulatedPension] " +
                                                        "FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Agreements] " +
                                                        " ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Agreements].[OA_DebitorCreditorID] ";
            // The ID takes precedence; an ID of 0 switches every query to matching by agreement
            // number.
            if (pOA_AgreementsID != 0) SaveDataToDatabase[0].WHERE_String = " WHERE [OA_Agreements].[OA_AgreementsID]=" + pOA_AgreementsID.ToString();
            else SaveDataToDatabase[0].WHERE_String = " WHERE [OA_Agreements].[Number]=N'" + SafeAgreementNumber + "'";

            // Query 1: the agreement's item lines in SequenceNumber order, with cost-centre name
            // and item code, name and type, feeding CollectItemsFromAgreement.
            SaveDataToDatabase[1].SQL_SELECT_String = "SELECT [OA_Agreements].[OA_AgreementsID],[OA_Agreements].[Number], " +
                                                               "[OA_AgreementItems].[OA_ItemsID],[OA_AgreementItems].[OA_StockUnitsID],[OA_AgreementItems].[OA_CostCentreID],[OA_AgreementItems].[Quantity],[OA_AgreementItems].[Amount]," +
                                                               "[OA_CostCentre].[Name] AS [Cost centre], " +
                                                               "[OA_Items].[Code],[OA_Items].[Name] AS [Item],[OA_Items].[ItemType] AS [Item type] " +
                                                        "FROM [OA_Items] " +
                                                         "RIGHT JOIN ([OA_CostCentre] " +
                                                            "RIGHT JOIN ([OA_Agreements] " +
                                                             " RIGHT JOIN [OA_AgreementItems] " +
                                                             " ON [OA_Agreements].[OA_AgreementsID]=[OA_AgreementItems].[OA_AgreementsID]) " +
                                                            " ON [OA_CostCentre].[OA_CostCentreID]=[OA_AgreementItems].[OA_CostCentreID]) " +
                                                         " ON [OA_Items].[OA_ItemsID]=[OA_AgreementItems].[OA_ItemsID] ";
            SaveDataToDatabase[1].ORDERBY_String = " ORDER BY  [OA_AgreementItems].[SequenceNumber]";
            if (pOA_AgreementsID != 0) SaveDataToDatabase[1].WHERE_String = " WHERE [OA_Agreements].[OA_AgreementsID]=" + pOA_AgreementsID.ToString();
            else SaveDataToDatabase[1].WHERE_String = " WHERE [OA_Agreements].[Number]=N'" + SafeAgreementNumber + "'";

            // Query 2: managerial entries of other transactions on the agreement. An entry without
            // its own cost centre takes the transaction's cost centre ID, and its name column
            // always comes from the transaction's cost centre join.
            SaveDataToDatabase[2].SQL_SELECT_String = "SELECT [OA_Transactions].[OA_AgreementsID],[OA_Transactions].[DocumentNumber],[OA_Transactions].[SellerID], " +
                                                               "[OA_Agreements].[Number],[OA_ManagerialEntries].[OA_ItemsID],[OA_ManagerialEntries].[OA_StockUnitsID],[OA_ManagerialEntries].[Quantity],[OA_ManagerialEntries].[Amount]," +
                                                               "CASE WHEN [OA_ManagerialEntries].[OA_CostCentreID] IS NULL THEN [OA_Transactions].[OA_CostCentreID] ELSE [OA_ManagerialEntries].[OA_CostCentreID] END AS [OA_CostCentreID]," +
                                                               "CASE WHEN [OA_ManagerialEntries].[OA_CostCentreID] IS NULL THEN [OA_CostCentreAccept].[Name] ELSE [OA_CostCentreAccept].[Name] END AS [Cost centre]," +
                                                               "[OA_Items].[Code],[OA_Items].[Name] AS [Item],[OA_Items].[ItemType] AS [Item type] " +
                                                        "FROM [OA_Items] " +
                                                                "RIGHT JOIN ([OA_CostCentre] " +
                                                                    "RIGHT JOIN ([OA_CostCentre] AS [OA_CostCentreAccept] " +
                                                                        "RIGHT JOIN ([OA_Agreements] " +
                                                                            "RIGHT JOIN ([OA_Transactions] " +
                                                                                "RIGHT JOIN [OA_ManagerialEntries] " +
                                                                                "ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) " +
                                                                            "ON [OA_Transactions].[OA_AgreementsID]=[OA_Agreements].[OA_AgreementsID]) " +
                                                                        "ON [OA_CostCentreAccept].[OA_CostCentreID]=[OA_Transactions].[OA_CostCentreID]) " +
                                                                    "ON [OA_CostCentre].[OA_CostCentreID]=[OA_ManagerialEntries].[OA_CostCentreID]) " +
                                                                "ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID] ";
            // Excludes the accept operation being edited, so its entries are not counted twice;
            // they are subtracted separately from ItemsView.
            if (pOA_AgreementsID != 0) SaveDataToDatabase[2].WHERE_String = " WHERE [OA_Agreements].[OA_AgreementsID]=" + pOA_AgreementsID.ToString() + " AND [OA_Transactions].[OA_TransactionsID]<>" + OA_TransactionsIDAcceptOperation;
            else SaveDataToDatabase[2].WHERE_String = " WHERE [OA_Agreements].[Number]=N'" + SafeAgreementNumber + "' AND [OA_Transactions].[OA_TransactionsID]<>" + OA_TransactionsIDAcceptOperation;
            // Restricts query 2 to the transaction type whose GUID is fixed here; this must be
            // appended before query 3 copies the filter.
            SaveDataToDatabase[2].WHERE_String = SaveDataToDatabase[2].WHERE_String + " AND [OA_Transactions].[OA_TransactionTypesID]  IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID] = N'DBE6D069-453E-4DB5-A010-D528DD66227D')";

            // Query 3: seller IDs of the same accept transactions, joined to their
            // debitor/creditor records.
            SaveDataToDatabase[3].SQL_SELECT_String = "SELECT [OA_Transactions].[SellerID] " +
                                                        "FROM [OA_Agreements] " +
                                                            "RIGHT JOIN   ([OA_DebitorCreditor] " +
                                                                "RIGHT JOIN [OA_Transactions] " +
                                                                "ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Transactions].[SellerID]) " +
                                                            "ON [OA_Agreements].[OA_AgreementsID]=[OA_Transactions].[OA_AgreementsID] ";
            // Reuses query 2's full filter and keeps only transactions whose seller differs from
            // the agreement's debitor/creditor, so any row here means an earlier accept operation
            // had another seller.
            SaveDataToDatabase[3].WHERE_String = SaveDataToDatabase[2].WHERE_String + " AND [OA_Transactions].[SellerID]<>[OA_Agreements].[OA_DebitorCreditorID]";

            // All four queries run together and fill dtRead in the same order as the
            // SaveDataToDatabase slots.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, SaveDataToDatabase, dtRead, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // On a read failure only the error is logged; ReturnVal stays true, so callers
                // must also inspect the error list.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
            }
            else if (dtRead[0].Rows.Count > 0)
            {
                #endregion
                // In fill mode the view is cleared first. This also makes the later DecreaseItems
                // over ItemsView a no-op, so the view ends up holding only the remaining balance.
                if (!MatchItems && ItemsView != null)
                {
                    ItemsView.Clear();
                }
                AgreementNumber = MyDORVOTRO_Tools.GetStringValue(dtRead[0].Rows[0]["Number"].ToString());
                // The working table must get its schema before anything is collected into it.
                CreateCollectedItems(CollectedItems);
                // Order matters: agreement lines are added first so that later subtractions find
                // them and keep IsAgreementItem on them.
                CollectItemsFromAgreement(ActiveDatabase, dtRead[1], CollectedItems);
                // Subtracts quantities and amounts already accepted by earlier accept operations
                // of the fixed type.
                DecreaseItems(ActiveDatabase, dtRead[2], CollectedItems);
                // In match mode, subtracts the current operation's own lines. Lines without a cost
                // centre are charged to OA_CostCentreIDAcceptOperation, whose default -1 leaves
                // them unmatched.
                DecreaseItems(ActiveDatabase, ItemsView, CollectedItems, OA_CostCentreIDAcceptOperation, CostCentreAcceptOperation);
                // Match mode logs errors and leaves ItemsView untouched; fill mode writes the
                // balances back into it.
                if (MatchItems)
                {
                    ReturnVal = MatchCollectedItems(ActiveDatabase, CollectedItems, AgreementNumber);
                }
                else
                {
                    FillCollectedItems(ItemsView, CollectedItems);
                }
                // Only the first differing seller from query 3 is compared and reported.
                if (dtRead[3].Rows.Count != 0 && MyDORVOTRO_Tools.GetIntValue(dtRead[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != MyDORVOTRO_Tools.GetIntValue(dtRead[3].Rows[0]["SellerID"].ToString()))
                {
                    ActiveDatabase.ErrorAdd(51314, "",
                        "<T>Agreement</T> OA_DebitorCreditorID = [" + dtRead[0].Rows[0]["OA_DebitorCreditorID"].ToString() + "]" +
                        "\n<T>Accept operation</T> SellerID = [" + dtRead[3].Rows[0]["SellerID"].ToString() + "]" , MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
                        GetType().Name, "FillItemsByAgreement", "JaldaDor", 0);
                    ReturnVal = false;
                }
                // A SellerIDAcceptOperation of 0 skips this check; otherwise the current
                // operation's seller must equal the agreement's debitor/creditor.
                if (SellerIDAcceptOperation != 0 &&  MyDORVOTRO_Tools.GetIntValue(dtRead[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != SellerIDAcceptOperation)
                {
                    ActiveDatabase.ErrorAdd(51314, "",
                        "<T>Agreement</T> OA_DebitorCreditorID = [" + dtRead[0].Rows[0]["OA_DebitorCreditorID"].ToString() + "]" +
                        "\n<T>Accept operation</T> SellerID = [" + SellerIDAcceptOperation.ToString() + "]" , MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "FillItemsByAgreement", "JaldaDor", 0);
                    ReturnVal = false;
                }
            }
            else
            {
                // Agreement not found: the message shows the ID when one was given, otherwise the
                // unescaped number.
                ActiveDatabase.ErrorAdd(51190, "", pOA_AgreementsID != 0 ? "[OA_AgreementsID]=" + pOA_AgreementsID.ToString() : "[Number]=" + pAgreementNumber, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "FillItemsByAgreement", "JaldaDor", 0);
                ReturnVal = false;
            }
            dtRead = null;
            SaveDataToDatabase = null;
            CollectedItems = null;
            return ReturnVal;
        }

        #region FillItemsByAgreement help functions
        /// <summary>
        /// Defines the working table. Quantity and Amount hold the running balance (agreement minus
        /// accepted), the Agreement* columns hold agreement totals, and the Accepted* columns hold
        /// accepted totals. IsAgreementItem is set only on rows that came from agreement lines.
        /// </summary>
        private void CreateCollectedItems(DataTable CollectedItems)
        {
            CollectedItems.Columns.Add("OA_ItemsID", typeof(int));
            CollectedItems.Columns.Add("Code", typeof(string));
            CollectedItems.Columns.Add("Item", typeof(string));
            CollectedItems.Columns.Add("Item type", typeof(int));
            CollectedItems.Columns.Add("OA_CostCentreID", typeof(int));
            CollectedItems.Columns.Add("Cost centre", typeof(string));
            CollectedItems.Columns.Add("OA_StockUnitsID", typeof(int));
            CollectedItems.Columns.Add("Quantity", typeof(double));
            CollectedItems.Columns.Add("Amount", typeof(double));
            CollectedItems.Columns.Add("IsAgreementItem", typeof(bool));
            CollectedItems.Columns.Add("AgreementItemAmount", typeof(double));
            CollectedItems.Columns.Add("AcceptedItemAmount", typeof(double));
            CollectedItems.Columns.Add("AgreementItemQuantity", typeof(double));
            CollectedItems.Columns.Add("AcceptedItemQuantity", typeof(double));
            CollectedItems.Columns.Add("AcceptedDocumentNumber", typeof(string));
        }

        /// <summary>
        /// Subtracts each source row from the working row with the same item and cost centre, or
        /// adds a negated row when none exists. A source cost centre of 0 is replaced by
        /// OA_CostCentreIDAcceptOper in the lookup.
        /// </summary>
        private void DecreaseItems(DataBase ActiveDatabase, DataTable FromDT, DataTable ToDT, 
                                   int OA_CostCentreIDAcceptOper = -1, string CostCentreAcceptOperation = "")
        {
            // A null or empty source is a no-op, which is what makes the cleared ItemsView
            // harmless in fill mode.
            if (FromDT == null) return;
            if (FromDT.Rows.Count == 0) return;
            foreach (DataRow dr in FromDT.Rows)
            {
                // The filter is built only from integers returned by GetIntValue, and only the
                // first match is used; for example item 5 with cost centre 0 and fallback 3 looks
                // up [OA_ItemsID]=5 AND [OA_CostCentreID]=3.
                DataRow[] CollectItemRow = ToDT.Select("[OA_ItemsID]=" + MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString())
                                                        + " AND [OA_CostCentreID]=" + (MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString()) != 0 ?
                                                                                        MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString()) :
                                                                                        OA_CostCentreIDAcceptOper));
                if (CollectItemRow.Length != 0)
                {
                    // Factor from the source row's stock unit to the working row's unit, so
                    // quantities are subtracted in the unit the working row was created with.
                    double RateDifference = MyItem.StockRegisterRateDifference(MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString()),
                                                                               MyDORVOTRO_Tools.GetIntValue(CollectItemRow[0]["OA_StockUnitsID"].ToString()),
                                                                               MyDORVOTRO_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString()), ActiveDatabase);
                    // Example: a balance of 10 units and 1000, with an accepted row of 4 units,
                    // 400 and factor 1, leaves 6 and 600.
                    CollectItemRow[0]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Quantity"].ToString(), 8) - (MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8) * RateDifference);
                    CollectItemRow[0]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    // Accepted totals grow by the raw source amount and quantity (without the unit
                    // factor) and are used only in MatchCollectedItems' messages.
                    CollectItemRow[0]["AcceptedItemAmount"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["AcceptedItemAmount"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    CollectItemRow[0]["AcceptedItemQuantity"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["AcceptedItemQuantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8);
                }
                else
                {
                    // A new row means the item and cost centre pair was not on the agreement. Its
                    // negated values make it a negative balance, and IsAgreementItem stays unset.
                    ToDT.Rows.Add();
                    ToDT.Rows[ToDT.Rows.Count - 1]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString());
                    // The fallback cost centre and its name are used only when the source has none
                    // and a fallback was supplied; otherwise the source's own cost centre ID,
                    // possibly 0, is stored.
                    if (MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString()) == 0 && OA_CostCentreIDAcceptOper != -1)
                    {
                        ToDT.Rows[ToDT.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreIDAcceptOper;
                        ToDT.Rows[ToDT.Rows.Count - 1]["Cost centre"] = CostCentreAcceptOperation;
                    }
                    else
                    {
                        ToDT.Rows[ToDT.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString());
                        ToDT.Rows[ToDT.Rows.Count - 1]["Cost centre"] = MyDORVOTRO_Tools.GetStringValue(dr["Cost centre"].ToString());
                    }
                    ToDT.Rows[ToDT.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8) * (-1);
                    ToDT.Rows[ToDT.Rows.Count - 1]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) * (-1);
                    ToDT.Rows[ToDT.Rows.Count - 1]["AgreementItemAmount"] = 0;
                    ToDT.Rows[ToDT.Rows.Count - 1]["AgreementItemQuantity"] = 0;
                    ToDT.Rows[ToDT.Rows.Count - 1]["Code"] = MyDORVOTRO_Tools.GetStringValue(dr["Code"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Item"] = MyDORVOTRO_Tools.GetStringValue(dr["Item"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Item type"] = MyDORVOTRO_Tools.GetIntValue(dr["Item type"].ToString());
                    // Only query 2 rows carry DocumentNumber, so rows coming from ItemsView get no
                    // accepted document number.
                    if (MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(FromDT, "DocumentNumber"))
                    {
                        ToDT.Rows[ToDT.Rows.Count - 1]["AcceptedDocumentNumber"] = MyDORVOTRO_Tools.GetStringValue(dr["DocumentNumber"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Folds agreement item lines into the working table. Lines with the same item and cost
        /// centre are merged into one row whose quantity is kept in the first line's stock unit.
        /// </summary>
        private void CollectItemsFromAgreement(DataBase ActiveDatabase, DataTable FromDT, DataTable ToDT)
        {
            foreach (DataRow dr in FromDT.Rows)
            {
                // Unlike DecreaseItems, there is no cost-centre fallback here; a missing cost
                // centre is looked up as 0.
                DataRow[] CollectItemRow = ToDT.Select("[OA_ItemsID]=" + MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString()) + " AND [OA_CostCentreID]=" + MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString()));
                if (CollectItemRow.Length != 0)
                {
                    // Converts the duplicate line's quantity into the unit of the row already
                    // collected before adding it.
                    double RateDifference = MyItem.StockRegisterRateDifference(MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString()),
                                                                               MyDORVOTRO_Tools.GetIntValue(CollectItemRow[0]["OA_StockUnitsID"].ToString()),
                                                                               MyDORVOTRO_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString()), ActiveDatabase);
                    CollectItemRow[0]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Quantity"].ToString(), 8) + (MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8) * RateDifference);
                    CollectItemRow[0]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Amount"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    CollectItemRow[0]["AgreementItemAmount"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["AgreementItemAmount"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Amount"].ToString(), 8);
                    CollectItemRow[0]["AgreementItemQuantity"] = MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["AgreementItemQuantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(CollectItemRow[0]["Quantity"].ToString(), 8);
                }
                else
                {
                    // The first line for an item and cost centre pair seeds both the balance and
                    // the agreement totals with the same values.
                    ToDT.Rows.Add();
                    ToDT.Rows[ToDT.Rows.Count - 1]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8);
                    ToDT.Rows[ToDT.Rows.Count - 1]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    ToDT.Rows[ToDT.Rows.Count - 1]["AgreementItemAmount"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                    ToDT.Rows[ToDT.Rows.Count - 1]["AgreementItemQuantity"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8);
                    // Marks the row as an agreement item; MatchCollectedItems treats rows without
                    // this flag as items not covered by the agreement.
                    ToDT.Rows[ToDT.Rows.Count - 1]["IsAgreementItem"] = true;
                    ToDT.Rows[ToDT.Rows.Count - 1]["Code"] = MyDORVOTRO_Tools.GetStringValue(dr["Code"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Item"] = MyDORVOTRO_Tools.GetStringValue(dr["Item"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Item type"] = MyDORVOTRO_Tools.GetIntValue(dr["Item type"].ToString());
                    ToDT.Rows[ToDT.Rows.Count - 1]["Cost centre"] = MyDORVOTRO_Tools.GetStringValue(dr["Cost centre"].ToString());

                }
            }
        }

        /// <summary>
        /// Checks every working row and logs each failure instead of stopping at the first: 51311
        /// for an item outside the agreement, 51312 for an amount over the agreement, 51313 for a
        /// quantity over it; any failure makes the result false.
        /// </summary>
        private bool MatchCollectedItems(DataBase ActiveDatabase, DataTable CollectedItems, string AgreementNumber)
        {
            bool ReturnVal = true;
            foreach (DataRow dr in CollectedItems.Rows)
            {
                // Rows added by DecreaseItems leave IsAgreementItem unset, so GetBooleanValue
                // reads their empty text; the accepting document number is shown only when there
                // is one.
                if (!MyDORVOTRO_Tools.GetBooleanValue(dr["IsAgreementItem"].ToString()))
                {
                    ReturnVal = false;
                    ActiveDatabase.ErrorAdd(51311, "",
                        "<T>Item</T> [" + dr["Code"] + "] " + dr["Item"] +
                        "\n<T>Cost centre</T> [" + dr["Cost centre"] + "]" +
                        (MyDORVOTRO_Tools.GetStringValue(dr["AcceptedDocumentNumber"].ToString()) != "" ? "\n<T>Accept operation</T> [" + dr["AcceptedDocumentNumber"] + "]" : "") +
                        "\n<T>Agreement number</T> [" + AgreementNumber + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "MatchCollectedItems", "JaldaDor", 0);
                }
                else
                {
                    // A negative remaining amount means more was accepted than the agreement line
                    // allows; for example 1000 agreed minus 1200 accepted gives -200.
                    if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) < 0)
                    {
                        ReturnVal = false;
                        ActiveDatabase.ErrorAdd(51312, "",
                            "<T>Item amount in agreement</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["AgreementItemAmount"].ToString(), 8) + "] - <T>Total accepted item amount</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["AcceptedItemAmount"].ToString(), 8) + "] <T>Amount difference</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) + "]" +
                            "\n<T>Item</T> [" + dr["Code"] + "] " + dr["Item"] +
                            "\n<T>Cost centre</T> [" + dr["Cost centre"] + "]" +
                            "\n<T>Agreement number</T> [" + AgreementNumber + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "MatchCollectedItems", "JaldaDor", 0);
                    }
                    // The quantity check is skipped for item type 2, so only the amount limits
                    // those items.
                    if (MyDORVOTRO_Tools.GetDoubleValue(dr["Item type"].ToString(), 8) != 2 && MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8) < 0)
                    {
                        ReturnVal = false;
                        ActiveDatabase.ErrorAdd(51313, "",
                            "<T>Item quantity in agreement</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["AgreementItemquantity"].ToString(), 8) + "] - <T>Total accepted item quantity</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["AcceptedItemquantity"].ToString(), 8) + "] <T>Quantity difference</T> [" + MyDORVOTRO_Tools.GetDoubleValue(dr["quantity"].ToString(), 8) + "]" +
                            "\n<T>Item</T> [" + dr["Code"] + "] " + dr["Item"] +
                            "\n<T>Cost centre</T> [" + dr["Cost centre"] + "]" +
                            "\n<T>Agreement number</T> [" + AgreementNumber + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
                            GetType().Name, "MatchCollectedItems", "JaldaDor", 0);
                    }
                }
            }
            return ReturnVal;
        }

        /// <summary>
        /// Appends a row to ItemsView for each working row with a positive remaining amount.
        /// ItemsView must already have columns named OA_ItemsID, OA_CostCentreID, OA_StockUnitsID,
        /// Quantity and Amount; a null view is a no-op.
        /// </summary>
        private void FillCollectedItems(DataTable ItemsView, DataTable CollectedItems)
        {
            if (ItemsView == null) return;
            foreach (DataRow dr in CollectedItems.Rows)
            {
                // Fully used or overdrawn lines (amount 0 or below) and items outside the
                // agreement, which start negative, are left out even when their quantity is still
                // positive.
                if (MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8) > 0)
                {
                    ItemsView.Rows.Add();
                    ItemsView.Rows[ItemsView.Rows.Count - 1]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_ItemsID"].ToString());
                    ItemsView.Rows[ItemsView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_CostCentreID"].ToString());
                    ItemsView.Rows[ItemsView.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(dr["OA_StockUnitsID"].ToString());
                    ItemsView.Rows[ItemsView.Rows.Count - 1]["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Quantity"].ToString(), 8);
                    ItemsView.Rows[ItemsView.Rows.Count - 1]["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Amount"].ToString(), 8);
                }
            }
        }

        #endregion FillItemsByAgreement help functions
    }
}
