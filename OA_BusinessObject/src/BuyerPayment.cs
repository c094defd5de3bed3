/*
 * Records a buyer's payment as accounting transactions. Payment copies its arguments into fields
 * and then runs a fixed chain of private steps. Each step returns false and stops the chain at its
 * first failure. The chain reads the user's retail cash, card and cost-centre settings, resolves
 * the buyer's account from a supply operation or a debtor/creditor, and checks that per-terminal
 * card amounts add up. It then posts one transaction for cash and one or more for card, and
 * records link rows between those transactions, the supply operation and the manufacturing
 * transactions. The steps pass data only through instance fields, so they rely on this order.
 */
using System;
using System.Data;
using GalmeBex;
using System.IO;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Payment helper exposed to COM; one instance can serve repeated Payment calls because Payment
    /// resets the per-call fields it depends on.
    /// </summary>
    [ComVisible(true)]
    public class BuyerPayment : IDisposable
    {
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Tools MyTools = new Tools();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the caller's terminal table during a payment; null or empty means card money is
        /// posted as a single transaction to the configured card account.
        /// </summary>
        private DataTable TableTerminals = new DataTable();
        private SupplyOperation MySupplyOperation = new SupplyOperation();
        private Transaction MyTransaction = new Transaction();
        private TransactionLinks MyTransactionLinks = new TransactionLinks();
        private int SupplyOperationOA_TransactionID = 0;
        /// <summary>
        /// Comma-separated transaction IDs; each one gets the supply operation added as a related
        /// transaction.
        /// </summary>
        private string ManufacturingOA_TransactionsID = "";
        private int OA_DebitorCreditorID = 0;
        private double CashAmount = 0;
        private double CardAmount = 0;
        /// <summary>
        /// Filled per user from the retail settings by GetAccountsFromParameters; the card account
        /// is used only when there are no terminal rows.
        /// </summary>
        private string VariableCashAccount = "";
        private string VariableCardAccount = "";
        private string VariableOA_CostCentreID = "";
        private DateTime PaymentDate;
        private string Comment = "";
        private int DocumentNumber = 0;
        private int _CashOA_TransactionID = 0;
        /// <summary>
        /// Either a single ID such as "42" or, for terminal payments, a list with a trailing comma
        /// such as "501,502,"; empty when nothing was paid by card.
        /// </summary>
        private string _CardOA_TransactionID = "";
        /// <summary>
        /// Account credited against every payment entry; taken from the supply operation's first
        /// entry or resolved from the debtor/creditor.
        /// </summary>
        private string BuyrAccount = "";
        /// <summary>
        /// Chooses which of two fixed transaction type GUIDs PrepareNew_Transaction stamps on the
        /// new transactions, so set it before calling Payment.
        /// </summary>
        public bool FromWebAPI = false;
    
    
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The table came from the caller through Payment, so it is only dereferenced here
                // and not disposed.
                TableTerminals = null;



                MyTools.Dispose();
                MyORIS_Tools.Dispose();
                MySupplyOperation.Dispose();
                MyTransaction.Dispose();
                MyTransactionLinks.Dispose();
            }
        }

        public void Dispose()
        {
            // Вызовите Dispose(true)
            Dispose(true);
            // Dispose(true) has already released the helper objects, so finalization is
            // suppressed.
            GC.SuppressFinalize(this);
        }

        public int CashOA_TransactionID
        {
            get 
            {
                // Zero when the last payment had no cash part or has not run.
                return _CashOA_TransactionID;
            }
        }
        
        
        public string CardOA_TransactionID
        {
            get 
            {
                return _CardOA_TransactionID;
            }
        }

        /// <summary>
        /// The parameter shadows the field, so the query runs against the database passed in, not
        /// the one stored by Payment.
        /// </summary>
        public DataTable GetDataTableTerminals(DataBase ActiveDatabase)
        {
            DataTable ReturnTable = MyTools.GetDataTable(ActiveDatabase, "ViewOA_POSTerminals", 0, "", "", 0);

            // Each column is added in its own try block because DataColumnCollection.Add throws
            // when the name already exists, and one duplicate must not stop the remaining columns
            // from being added.
            try
            {
                ReturnTable.Columns.Add("Check", typeof(bool));
            }
            catch { }
            try
            {
                ReturnTable.Columns.Add("Amount", typeof(double));
            }
            catch { }
            try
            {
                ReturnTable.Columns.Add("PosTerminalResult", typeof(bool));
            }
            catch { }
            try
            {
                ReturnTable.Columns.Add("PosTerminalOperationID", typeof(string));
            }
            catch { }

            return ReturnTable;
        }

        /// <summary>
        /// Returns false as soon as a step fails; error details go to pActiveDatabase through
        /// ErrorAdd rather than to the caller directly. A null pPaymentDate means the current time.
        /// </summary>
        public bool Payment(DataBase pActiveDatabase, int pOA_DebitorCreditorID, double pCashAmount = 0, double pCardAmount = 0, DataTable pDataTableTerminals = null, int pSupplyOperationOA_TransactionID = 0, string pManufacturingOA_TransactionsID = "", DateTime? pPaymentDate = null, string pComment = "", int pDocumentNumber = 0)
        {

            ActiveDatabase = pActiveDatabase;
            SupplyOperationOA_TransactionID = pSupplyOperationOA_TransactionID;
            ManufacturingOA_TransactionsID = pManufacturingOA_TransactionsID;
            OA_DebitorCreditorID = pOA_DebitorCreditorID;
            // Cleared so that an account resolved by an earlier call on this instance cannot
            // satisfy GetDebitorCreditor's early return.
            BuyrAccount = "";
            CashAmount = pCashAmount;
            CardAmount = pCardAmount;
            TableTerminals = pDataTableTerminals;
            PaymentDate = DateTime.Now;
            if (pPaymentDate != null)
            {
                PaymentDate = (DateTime)pPaymentDate;
            }
                Comment = pComment;
                DocumentNumber = pDocumentNumber;

            if (!GetAccountsFromParameters())
            {
                return false;
            }

            // Must run before GetDebitorCreditor: when it sets BuyrAccount, the debtor lookup is
            // skipped; it also fills an empty comment or zero document number from the supply
            // operation before transactions are built.
            if (!GetBuyrAccountBySupplyOperation())
            {
                return false;
            }

            if (!GetDebitorCreditor())
            {
                return false;
            }

            if (!CheckAmounts())
            {
                return false;
            }

            if (!RealMakePayment())
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Posts cash first, then card, and only then writes links. A failure partway leaves the
        /// transactions already posted in place, because this method does not remove them.
        /// </summary>
        private bool RealMakePayment()
        {
            _CashOA_TransactionID = 0;
            _CardOA_TransactionID = "";

            if (CashAmount != 0)
            {
                _CashOA_TransactionID = FillAndMakePaymentTransaction(VariableCashAccount, CashAmount);
                if (_CashOA_TransactionID == 0)
                {
                    return false;
                }
            }

            if (CardAmount != 0)
            {
                // Without terminal rows the whole CardAmount goes to the configured card account
                // as a single transaction.
                if ((TableTerminals == null) || (TableTerminals.Rows.Count == 0))
                {
                    int CardOA_TransactionID = FillAndMakePaymentTransaction(VariableCardAccount, CardAmount);
                    if (CardOA_TransactionID == 0)
                    {
                        return false;
                    }
                    _CardOA_TransactionID = CardOA_TransactionID.ToString();
                }
                else
                {
                    // Terminal rows with a zero Amount are skipped. For amounts 60, 0 and 40 that
                    // post as 501 and 502, the result is "501,502,".
                    for (int ii = 0; ii < TableTerminals.Rows.Count; ii++)
                        if (MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[ii]["Amount"].ToString(), 8) != 0)
                        {

                            if (MyORIS_Tools.GetStringValue(TableTerminals.Rows[ii]["Account"].ToString()) == "")
                            {
                                ActiveDatabase.ErrorAdd(51110, "", "[<T>POS Terminals</T>]. <T>Bank</T> [" + MyORIS_Tools.GetStringValue(TableTerminals.Rows[ii]["Bank"].ToString())
                                         + "]\n<T>Ask your administrator to fill in [Managerial Accounting]-[Settings]-[Retail]-[Retail Settings] for you!</T>",
                                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "set property", "JaldaDor", 0);
                                return false;
                            }
                            int CardOA_TransactionID = FillAndMakePaymentTransaction(MyORIS_Tools.GetStringValue(TableTerminals.Rows[ii]["Account"].ToString()), MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[ii]["Amount"].ToString(), 8));
                            if (CardOA_TransactionID == 0)
                            {
                                return false;
                            }

                            _CardOA_TransactionID = _CardOA_TransactionID + CardOA_TransactionID + ",";
                        }
                }
            }

            // Adds the supply operation as related to each manufacturing transaction; CreateLinks
            // returns at once if either side is empty or zero.
            if (!CreateLinks(ManufacturingOA_TransactionsID, SupplyOperationOA_TransactionID))
            {
                return false;
            }

            if (!CreateLinks(SupplyOperationOA_TransactionID.ToString() + ",", _CashOA_TransactionID))
            {
                return false;
            }

            // Splitting the card list yields an empty final element when it ends with a comma;
            // that element goes through GetIntValue like the others.
            string[] AllOA_TransactionIDs = _CardOA_TransactionID.Split(',');

            for (int ii = 0; ii < AllOA_TransactionIDs.Length; ii++)
            {
                if (!CreateLinks(SupplyOperationOA_TransactionID.ToString() + ",", MyORIS_Tools.GetIntValue(AllOA_TransactionIDs[ii])))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// For each ID in the comma list, loads its link record, appends one related-transaction
        /// row holding OA_TransactionIDToBeLinked, and saves it. Only a failed GetByID makes it
        /// return false.
        /// </summary>
        private bool CreateLinks(string OA_TransactionIDs, int OA_TransactionIDToBeLinked)
        {
            if ((OA_TransactionIDs == "") || (OA_TransactionIDToBeLinked == 0))
                return true;

            string[] AllOA_TransactionIDs = OA_TransactionIDs.Split(',');

            for (int ii = 0; ii < AllOA_TransactionIDs.Length; ii++)
            {
                int TransactionID_FromString = MyORIS_Tools.GetIntValue(AllOA_TransactionIDs[ii]);

                if (TransactionID_FromString != 0)
                {
                    if (!MyTransactionLinks.GetByID(TransactionID_FromString, ActiveDatabase, true))
                        return false;
                    MyTransactionLinks.GetDataTableRelatedTransactions();
                    MyTransactionLinks.RelatedTransactions.Rows.Add();
                    MyTransactionLinks.RelatedTransactions.Rows[MyTransactionLinks.RelatedTransactions.Rows.Count - 1]["OA_TransactionsID"] = OA_TransactionIDToBeLinked;
                    MyTransactionLinks.Update();
                }
            }

            return true;
        }
        
        /// <summary>
        /// Builds a two-entry transaction: the debit row with the payment account, amount and cost
        /// centre, then a new row with the buyer's account and no amount set here. It returns the
        /// saved transaction ID, or 0 when Update fails, which every caller treats as failure.
        /// </summary>
        private int FillAndMakePaymentTransaction(string CashOrCardAccount, double PaymentAmount)
        {

            PrepareNew_Transaction();

            // Relies on GetDataTableEntries leaving at least one row in the entries table; that
            // last row becomes the debit entry.
            int rowIndex = MyTransaction.EntriesListView.Rows.Count - 1;
            MyTransaction.EntriesListView.Rows[rowIndex]["Account"] = CashOrCardAccount;
            MyTransaction.EntriesListView.Rows[rowIndex]["Debit amount"] = PaymentAmount;
            MyTransaction.EntriesListView.Rows[rowIndex]["OA_CostCentreID"] = VariableOA_CostCentreID;

            DataRow row = MyTransaction.EntriesListView.NewRow();
            MyTransaction.EntriesListView.Rows.Add(row);

            rowIndex = MyTransaction.EntriesListView.Rows.Count - 1;
            MyTransaction.EntriesListView.Rows[rowIndex]["Account"] = BuyrAccount;

            if (!MyTransaction.Update(true, true))
            {
                return 0;
            }

            return MyTransaction.ID;
        }

        private void PrepareNew_Transaction()
        {
            // Starts a fresh transaction on the shared MyTransaction object, so each call replaces
            // the previous one's data after its ID has been read.
            MyTransaction.AddNew(ActiveDatabase, true);
            MyTransaction.TransactionDate = PaymentDate;
            MyTransaction.TransactionComment = Comment;
            if (FromWebAPI)
            {
                MyTransaction.TransactionTypeGUID = "0051A2C5-D721-438D-A419-44CDC44589EA";
            }
            else
            {
                MyTransaction.TransactionTypeGUID = "C1C67BCA-7022-497D-82EF-903A0EAF71BA";
            }
            MyTransaction.TransactionDocumentNumber = DocumentNumber.ToString();

            // Loads the entries table that FillAndMakePaymentTransaction writes into; it must
            // follow AddNew.
            MyTransaction.GetDataTableEntries();
        }


        /// <summary>
        /// Checks only when there is a card amount and terminal rows: the rows' nonzero amounts
        /// must sum to CardAmount after both are rounded to two decimals. For example, 100.004
        /// against 60 + 40.001 gives 100.00 on both sides and passes.
        /// </summary>
        private bool CheckAmounts()
        {
            if (CardAmount != 0 && TableTerminals != null)
            {
                if (TableTerminals.Rows.Count == 0)
                {
                    return true;
                }

                double SummOfTerminalsPayments = 0;

                for (int ii = 0; ii < TableTerminals.Rows.Count; ii++)
                {
                    double CurrentAmount = MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[ii]["Amount"].ToString(), 8);

                    if (MyORIS_Tools.GetDoubleValue(TableTerminals.Rows[ii]["Amount"].ToString(), 8) != 0)
                    {
                        SummOfTerminalsPayments = SummOfTerminalsPayments + CurrentAmount;
                    }
                }

                // Math.Round with no mode argument rounds midpoints to even, and comparing the
                // rounded values absorbs small floating-point differences in the sums.
                if (Math.Round(CardAmount, 2) != Math.Round(SummOfTerminalsPayments, 2))
                {
                    ActiveDatabase.ErrorAdd(-1, "<T>Cashless settlement amount not equal by sum of cards payments.</T>",
                         "<T>Cashless settlement amount</T> [" + Math.Round(CardAmount, 2).ToString() + "] <> <T>Sum of cards payments</T>[" + Math.Round(SummOfTerminalsPayments, 2).ToString() + "]",
                                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                    this.GetType().Name, "set property", "JaldaDor", 0);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Runs only when a supply operation ID was given. If that operation has entries, their
        /// first row provides BuyrAccount. If it has none but a debtor/creditor was given, the
        /// account is resolved later by GetDebitorCreditor.
        /// </summary>
        private bool GetBuyrAccountBySupplyOperation()
        {
            if (SupplyOperationOA_TransactionID != 0)
            {
                if (!MySupplyOperation.GetByID(SupplyOperationOA_TransactionID, ActiveDatabase, false))
                {
                    return false;
                }

                DataTable ProviderAccountDataTable = MySupplyOperation.GetDataTableTransactionEntries();

                if (ProviderAccountDataTable.Rows.Count == 0 && OA_DebitorCreditorID == 0)
                {
                    ActiveDatabase.ErrorAdd(51343, "",
                                                    "<T>In order to make payment for a delivery transaction, there must be an accounting transaction for the delivery transaction.</T>" + "\n " +
                                                   "<T>Supply operation</T> OA_TransactionID =[" + SupplyOperationOA_TransactionID + "]",
                                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "set property", "JaldaDor", 0);
                    return false;
                }

                if (ProviderAccountDataTable.Rows.Count > 0)
                {
                    // The first entry must carry a debtor/creditor; otherwise error 51344 stops
                    // the payment.
                    if (MyORIS_Tools.GetIntValue(ProviderAccountDataTable.Rows[0]["OA_DebitorCreditorID"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51344, "", "<T>Supply operation</T> OA_TransactionID =[" + SupplyOperationOA_TransactionID + "]",
                                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "set property", "JaldaDor", 0);
                        return false;
                    }

                    BuyrAccount = ProviderAccountDataTable.Rows[0]["Account"].ToString();
                }

                // Caller-supplied values take precedence; the supply operation's comment and
                // number are used only when the caller left them empty or zero.
                if ((Comment == ""))
                    Comment = MySupplyOperation.DocumentComment;

                if ((DocumentNumber == 0))
                    DocumentNumber = MySupplyOperation.DocumentNumber;

            }

            return true;
        }

        /// <summary>
        /// Setting keys are built from the current user's ID; for user 7 the cash key is
        /// "CashAccountUser_7". The cost centre defaults to "1", but the cash and card accounts
        /// have no default.
        /// </summary>
        private bool GetAccountsFromParameters()
        {
            VariableCashAccount = MyTools.GetSetting("RetailSaleEasy", "CashAccountUser_" + ActiveDatabase.OA_UsersID.ToString(), "", ActiveDatabase, false, false);
            VariableCardAccount = MyTools.GetSetting("RetailSaleEasy", "CardAccountUser_" + ActiveDatabase.OA_UsersID.ToString(), "", ActiveDatabase, false, false);
            VariableOA_CostCentreID = MyTools.GetSetting("RetailSaleEasy", "OA_CostCentreIDUser_" + ActiveDatabase.OA_UsersID.ToString(), "1", ActiveDatabase, false, false);

            // All three settings are required, even when the payment has no cash or no card part.
            if (VariableCashAccount == "" || VariableCardAccount == "" || VariableOA_CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(51346, "",
                                                "<T>Ask your administrator to fill in [Managerial Accounting]-[Settings]-[Retail]-[Retail Settings] for you!</T>" + "\n" +
                                                "<T>User</T> [" + ActiveDatabase.OA_UserName + "]",
                                  MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                  this.GetType().Name, "set property", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves the buyer's account number from OA_DebitorCreditorID by way of a parent
        /// account. It is skipped when the supply operation already provided BuyrAccount.
        /// </summary>
        private bool GetDebitorCreditor()
        {
            if (BuyrAccount != "")
            {
                return true;
            }

            if (OA_DebitorCreditorID == 0)
            {
                ActiveDatabase.ErrorAdd(51345, "", "",
                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "set property", "JaldaDor", 0);
                return false;
            }

            DebitorCreditor Debitor = new DebitorCreditor();
            // The parent account comes first from DebitorCreditor.RegisterParentAccount, and only
            // if that is empty from the system option read below.
            string ParentAccount = Debitor.RegisterParentAccount;
            Debitor.Dispose();

            if (MyORIS_Tools.GetStringValue(ParentAccount) == "")
            {
                // Reads the 'Parent account for buyer' value under the 'Supply operations' section
                // through the database's current connection and transaction objects.
                ParentAccount = MyORIS_Tools.GetValue("SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Supply operations' AND [A].[KeyName]='Parent account for buyer'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if(ParentAccount == "")
                {
                    ActiveDatabase.ErrorAdd(-1, "[Supply operations] [Parent account for buyer] does not determined!", "",
                                MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name, "set property", "JaldaDor", 0);
                    return false;
                }
            }

            Account Account = new Account();
            // Returns the chart-of-accounts ID of the debtor/creditor's account under the parent,
            // or 0, which ends the payment.
            int AccountOA_ChartsOfAccountsMainID = Account.GetDebitorCreditorAccountByParent(ParentAccount, OA_DebitorCreditorID, ActiveDatabase, true, true);

            if (AccountOA_ChartsOfAccountsMainID == 0)
            {
                Account.Dispose();
                return false;
            }
            if (!Account.GetByID(AccountOA_ChartsOfAccountsMainID, ActiveDatabase, false))
            {
                Account.Dispose();
                return false;
            }
            // Only the account number is kept; the Account object is disposed on every exit path.
            BuyrAccount = Account.AccountNumber;
            Account.Dispose();
            return true;
        }

    }
}
