/*
 * Keeps linked value pairs of an accept operation in step: each numeric key and its display text
 * (cost centre, currency and several ledger accounts). Every setter resolves the other half of its
 * pair with a query through MyDORVOTRO_Tools, using ActiveDatabase's connections, timeout and
 * transactions, so ActiveDatabase must be set before any of them runs. Values that match no row go
 * to ActiveDatabase.ErrorAdd with the same error code, and are then cleared, kept or rolled back
 * depending on the property. The money totals are recomputed on every read, and changing Rate
 * reprices the items. The list section builds table descriptors and hands them to ListRefresh.
 */
using System;
using System.Data;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class AcceptOperation: IDisposable
    {
        #region Additional functions

        // ReSharper disable once InconsistentNaming
        public int OA_CostCentreID
        {
            set
            {
                // An ID below 1 means no cost centre. Both fields are cleared with no query and no
                // error, so 0 and -5 both end up as ID 0 with an empty name.
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    return;
                }
                DataTable MyDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(),
                    MyDataTable,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
                // Only the first row's Name is used. On a hit the requested ID and that name are
                // stored together, so the pair always comes from one row.
                if (MyDataTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = MyDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    // An unknown ID resets both fields instead of keeping the previous cost
                    // centre, then logs the miss. In this branch value is at least 1, so every
                    // miss is reported.
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190,
                            "",
                            RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(),
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name,
                            "set property",
                            "JaldaDor", 0);
                    } 
                }
                MyDataTable = null;
            }
            get { return _OA_CostCentreID; }
        }

        // ReSharper disable once InconsistentNaming
        public string CostCentreName
        {
            set
            {
                // Single quotes in the name are doubled so that a name such as O'Neil stays inside
                // the N'...' literal. A null value throws at Replace before any query runs.
                DataTable MyDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'",
                    MyDataTable,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
                if (MyDataTable.Rows.Count > 0)
                {
                    // The ID comes from the row found, but the stored name is the text exactly as
                    // given rather than the database's copy.
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDataTable.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                }
                else
                {
                    // Goes through the OA_CostCentreID property with 0. That call takes its
                    // below-1 branch and clears both fields without a query. A blank or
                    // whitespace-only name is cleared silently; any other unknown name is logged.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190,
                            "",
                            RecordVisualizer() + " <T>Cost centre</T>=[" + value + "]",
                            MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name,
                            "set property",
                            "JaldaDor", 0);
                    }
                       
                }
                MyDataTable = null;
            }
            get { return _CostCentreName; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_CurrenciesID
        {
            set
            {
                // As with cost centres, an ID below 1 clears the ID and the code without a query
                // or error. The rate is not recalculated on this path.
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                    return;
                }
                DataTable MyDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(),
                    MyDataTable,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
                if (MyDataTable.Rows.Count > 0)
                {
                    _OA_CurrenciesID = value;
                    // GetCurrencyRate receives the new code before _Currency is assigned. While it
                    // runs, _OA_CurrenciesID already holds the new ID but _Currency still holds
                    // the previous code.
                    GetCurrencyRate(MyDataTable.Rows[0]["Currency"].ToString());
                    _Currency = MyDataTable.Rows[0]["Currency"].ToString();
                }
                else
                {
                    // An unknown ID leaves the current ID, code and rate exactly as they were,
                    // unlike the cost centre setter, which clears them. Only the error is logged.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190,
                            "",
                            RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(),
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name,
                            "set property",
                            "JaldaDor", 0);
                    }
                }
                MyDataTable = null;
            }
            get { return _OA_CurrenciesID; }
        }

        public string Currency
        {
            set
            {
                DataTable MyDataTable = new DataTable();
                // Looks up the ID by currency code, with single quotes doubled as in the cost
                // centre name setter. A null code throws at Replace.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'",
                    MyDataTable,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans);
                if (MyDataTable.Rows.Count > 0)
                {
                    // Same order as the ID setter: the ID is stored first, then GetCurrencyRate
                    // runs with the new code, then the code itself is stored.
                    int NewOACurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyDataTable.Rows[0]["OA_CurrenciesID"].ToString());
                    _OA_CurrenciesID = NewOACurrenciesID;
                    GetCurrencyRate(value);
                    _Currency = value;
                }
                else
                {
                    // An unknown code keeps the previous currency and rate. A blank or whitespace
                    // code is ignored without an error.
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190,
                            "",
                            RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]",
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name,
                            "set property",
                            "JaldaDor", 0);
                    } 
                }
                MyDataTable = null;
            }
            get { return _Currency; }
        }

        public double Rate
        {
            set
            {
                // The comparison is exact. Assigning the current rate again returns at once and
                // does not reprice. Any other value, even one differing only in the last digit,
                // calls ResetPrices with the CurrencyRate reason.
                if (_Rate == value) return;
                _Rate = value;
                ResetPrices(0, SalePriceChangingReasonENUM.CurrencyRate);
            }
            get { return _Rate; }
        }

        public double Amount
        {
            get
            {
                // CalculateAmountAndExpenceSums refreshes all four backing fields through ref on
                // every call. Reading Amount, RedistributableInvoiceExpense, VAT and Excise one
                // after another therefore computes the sums four times, and each read reflects the
                // items at that moment.
                CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
                return _Amount;
            }
        }

        public double RedistributableInvoiceExpense
        {
            get
            {
                // Same full recalculation as Amount; only the expense total is returned.
                CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
                return _RedistributableInvoiceExpense;
            }
        }
        public double VAT
        {
            get
            {
                // Same full recalculation as Amount; only the VAT total is returned.
                CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
                return _VAT;
            }
        }

        public double Excise
        {
            get
            {
                // Same full recalculation as Amount; only the excise total is returned.
                CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
                return _Excise;
            }
        }

        public int DocumentNumber
        {
            set
            {
                // The transaction number follows the document number only while it still reads as
                // the same integer. Example: with document 15 and transaction "15", setting 16
                // makes the transaction "16"; if the transaction had been set to "20", setting 16
                // leaves "20". This check compares against the old _DocumentNumber, so it must run
                // before the assignment below.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
            get { return _DocumentNumber; }
        }

        public string TransactionDocumentNumber
        {
            set
            {
                // Only the exact Environment.NewLine sequence is removed. On Windows "A\r\nB"
                // becomes "AB", but a lone "\n" stays. A null value throws at Replace.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
            get { return _TransactionDocumentNumber; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_ParentAccountForSellerID
        {
            set
            {
                // The ID is zeroed before the lookup, so it is set only when the Account column
                // for the requested ID comes back non-empty.
                _OA_ParentAccountForSellerID = 0;
                _ParentAccountForSeller = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection, 
                    ActiveDatabase.DBConnection, 
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                // A hit also copies the pair into the saved fields. The error branches below
                // restore that copy as the last known good seller account.
                if (_ParentAccountForSeller != "")
                {
                    _OA_ParentAccountForSellerID = value;
                    _OA_ParentAccountForSellerIDSaved = _OA_ParentAccountForSellerID;
                    _ParentAccountForSellerSaved = _ParentAccountForSeller;
                    return;
                }
                // For an unknown non-zero ID, the miss is logged and the pair is rolled back to
                // the saved one instead of staying at 0. Example: with saved 12 and "6110",
                // setting 999 with no such row restores 12 and "6110".
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_ParentAccountForSellerID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                    _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                    _ParentAccountForSeller = _ParentAccountForSellerSaved;
                    return;
                }
                if (value != 0) return;
                // Reached only when 0 found no account. It clears both the current pair and the
                // saved pair, so a later unknown value rolls back to empty rather than to an older
                // account.
                _OA_ParentAccountForSellerID = 0;
                _ParentAccountForSeller = "";
                _OA_ParentAccountForSellerIDSaved = _OA_ParentAccountForSellerID;
                _ParentAccountForSellerSaved = _ParentAccountForSeller;
            }
            get { return _OA_ParentAccountForSellerID; }
        }

        // ReSharper disable once InconsistentNaming
        public string ParentAccountForSeller
        {
            set
            {
                // The reverse lookup by trimmed account text writes the ID straight into the
                // field. A result of 0 is treated as no match by the check below.
                _OA_ParentAccountForSellerID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_ParentAccountForSellerID != 0)
                {
                    _ParentAccountForSeller = value.Trim();
                    _OA_ParentAccountForSellerIDSaved = _OA_ParentAccountForSellerID;
                    _ParentAccountForSellerSaved = _ParentAccountForSeller;
                    return;
                }
                // Unknown non-blank text is logged and rolled back to the saved pair, as in the ID
                // setter. Blank or whitespace text falls through to clear both the current and the
                // saved pair.
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Parent account for seller</T>=[" + value.Trim() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                    _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                    _ParentAccountForSeller = _ParentAccountForSellerSaved;
                    return;
                }
                if (value.Trim() != "") return;
                _OA_ParentAccountForSellerID = 0;
                _ParentAccountForSeller = "";
                _OA_ParentAccountForSellerIDSaved = _OA_ParentAccountForSellerID;
                _ParentAccountForSellerSaved = _ParentAccountForSeller;
            }
            get { return _ParentAccountForSeller; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_PayedVATAccountID
        {
            set
            {
                // Unlike the seller account, this pair and the account pairs below keep no saved
                // copy. The ID is zeroed first and set only when the lookup returns a non-empty
                // Account. An unknown non-zero ID therefore leaves 0 and is logged, and 0 leaves 0
                // silently.
                _OA_PayedVATAccountID = 0;
                _PayedVATAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_PayedVATAccount != "")
                {
                    _OA_PayedVATAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_PayedVATAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _OA_PayedVATAccountID; }
        }

        public string PayedVATAccount
        {
            set
            {
                // The lookup result goes straight into the ID, so text with no match leaves the ID
                // at 0. The name is stored, trimmed, only on a match.
                _OA_PayedVATAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_PayedVATAccountID != 0)
                {
                    _PayedVATAccount = value.Trim();
                    return;
                }
                // Blank or whitespace text gives no error. Any other unmatched text is logged as
                // given, without trimming.
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed VAT account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _PayedVATAccount; }
        }
        // ReSharper disable once InconsistentNaming
        public int OA_IncomesAccountForFreeAcceptID
        {
            set
            {
                // Same clear-then-lookup rule as the other account IDs, except that an unknown ID
                // is never logged here; it simply leaves the ID at 0.
                _OA_IncomesAccountForFreeAcceptID = 0;
                _IncomesAccountForFreeAccept = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_IncomesAccountForFreeAccept != "")
                {
                    _OA_IncomesAccountForFreeAcceptID = value;
                }
            }
            get { return _OA_IncomesAccountForFreeAcceptID; }
        }

        public string IncomesAccountForFreeAccept
        {
            set
            {
                // Assigns through the OA_IncomesAccountForFreeAcceptID property rather than the
                // field. That runs a second query, which maps the found ID back to its Account and
                // stores it in _IncomesAccountForFreeAccept. On a hit, the trimmed input then
                // replaces that name. On a miss, the property runs with 0.
                OA_IncomesAccountForFreeAcceptID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_IncomesAccountForFreeAcceptID != 0)
                {
                    _IncomesAccountForFreeAccept = value.Trim();
                    return;
                }
                // The check reads the field the property just set, so it sees the ID from the
                // second query.
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Incomes account for free accept</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _IncomesAccountForFreeAccept; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_PayedExciseAccountID
        {
            set
            {
                // Same rule as the VAT account ID: cleared first, set on a non-empty Account, and
                // unknown non-zero IDs are logged.
                _OA_PayedExciseAccountID = 0;
                _PayedExciseAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_PayedExciseAccount != "")
                {
                    _OA_PayedExciseAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_PayedExciseAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _OA_PayedExciseAccountID; }
        }

        public string PayedExciseAccount
        {
            set
            {
                // Reverse lookup by trimmed text. A miss leaves the ID at 0, and only non-blank
                // text is logged.
                _OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_PayedExciseAccountID != 0)
                {
                    _PayedExciseAccount = value.Trim();
                    return;
                }
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _PayedExciseAccount; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_IncomeTaxAccountID
        {
            set
            {
                // Same clear-then-lookup rule as the other account IDs, with unknown non-zero IDs
                // logged.
                _OA_IncomeTaxAccountID = 0;
                _IncomeTaxAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_IncomeTaxAccount != "")
                {
                    _OA_IncomeTaxAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_IncomeTaxAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _OA_IncomeTaxAccountID; }
        }

        public string IncomeTaxAccount
        {
            set
            {
                // Trimmed text is matched and stored on a hit. A miss leaves the ID at 0, and
                // non-blank input is logged untrimmed.
                _OA_IncomeTaxAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_IncomeTaxAccountID != 0)
                {
                    _IncomeTaxAccount = value.Trim();
                    return;
                }
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _IncomeTaxAccount; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_IncomeTaxExpenseAccountID
        {
            set
            {
                // Same clear-then-lookup rule as the other account IDs, with unknown non-zero IDs
                // logged.
                _OA_IncomeTaxExpenseAccountID = 0;
                _IncomeTaxExpenseAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_IncomeTaxExpenseAccount != "")
                {
                    _OA_IncomeTaxExpenseAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_IncomeTaxExpenseAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _OA_IncomeTaxExpenseAccountID; }
        }

        public string IncomeTaxExpenseAccount
        {
            set
            {
                // Trimmed text is matched and stored on a hit. A miss leaves the ID at 0, and
                // blank text is not logged.
                _OA_IncomeTaxExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_IncomeTaxExpenseAccountID != 0)
                {
                    _IncomeTaxExpenseAccount = value.Trim();
                    return;
                }
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _IncomeTaxExpenseAccount; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_AccumulatedPensionAccountID
        {
            set
            {
                // Same clear-then-lookup rule as the other account IDs, with unknown non-zero IDs
                // logged.
                _OA_AccumulatedPensionAccountID = 0;
                _AccumulatedPensionAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_AccumulatedPensionAccount != "")
                {
                    _OA_AccumulatedPensionAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_AccumulatedPensionAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _OA_AccumulatedPensionAccountID; }
        }

        public string AccumulatedPensionAccount
        {
            set
            {
                // Trimmed text is matched and stored on a hit. A miss leaves the ID at 0, and
                // blank text is not logged.
                _OA_AccumulatedPensionAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_AccumulatedPensionAccountID != 0)
                {
                    _AccumulatedPensionAccount = value.Trim();
                    return;
                }
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _AccumulatedPensionAccount; }
        }

        // ReSharper disable once InconsistentNaming
        public int OA_AccumulatedPensionExpenseAccountID
        {
            set
            {
                // Same clear-then-lookup rule as the other account IDs, with unknown non-zero IDs
                // logged.
                _OA_AccumulatedPensionExpenseAccountID = 0;
                _AccumulatedPensionExpenseAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account",
                    "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_AccumulatedPensionExpenseAccount != "")
                {
                    _OA_AccumulatedPensionExpenseAccountID = value;
                    return;
                }
                if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + "[OA_AccumulatedPensionExpenseAccountID]=" + value.ToString(),
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                }
            }
            get { return _OA_AccumulatedPensionExpenseAccountID; }
        }

        public string AccumulatedPensionExpenseAccount
        {
            set
            {
                // Trimmed text is matched and stored on a hit. A miss leaves the ID at 0, and
                // blank text is not logged.
                _OA_AccumulatedPensionExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                    "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans));
                if (_OA_AccumulatedPensionExpenseAccountID != 0)
                {
                    _AccumulatedPensionExpenseAccount = value.Trim();
                    return;
                }
                if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                        "",
                        RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "set property",
                        "JaldaDor", 0);
                } 
            }
            get { return _AccumulatedPensionExpenseAccount; }
        }

        public int OwnerVATType
        {
            set
            {
                // Stored as given, with no lookup or range check.
                _OwnerVATType = value;
            }
            get { return _OwnerVATType; }
        }

        public int DebitorCreditorVATType
        {
            // Read-only here; none of these properties assigns it.
            get { return _DebitorCreditorVATType; }
        }

        #endregion

        #region List functions
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Fills a new table through ListFillData with GetRelatedTableInfo false, so only the
            // main view's descriptor is built and no item tables are loaded.
            DataTable OutDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref OutDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String,false, PageNumber);
            return OutDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            // Replaces ActiveDatabase for the whole object, so every property setter called later
            // queries through this database as well.
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                // The descriptor and table arrays are sized to what ListRefresh will load: slot 0
                // for the main view, plus slots 1 and 2 for the item views when related info is
                // requested. Both arrays are replaced on every call, so descriptors from an
                // earlier fill never carry over.
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
                WorkingDataTableForList = new DataTable[3];
            }
            else 
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // The filter, row limit and page number apply only to the main view. The item views
            // get just a table name, an ID field and the not-for-update flag.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_AcceptOperationItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[2].TableName = "ViewOA_InvoiceExpensesItems";
                MySaveDataToDatabaseForList[2].ID_FieldName = "OA_InvoiceExpensesItemsID";
                MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;
            }
            // The filter and sort are also passed to ListRefresh directly, and its result is what
            // this method returns.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }
        #endregion

        public int PageCount
        {
            get
            {
                // The page count comes from the main view's descriptor, which the last
                // ListFillData call filled. An empty descriptor array yields 0.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        public int RowCount
        {
            get 
            {
                // The row count comes from the same slot 0 descriptor as PageCount, with the same
                // 0 fallback for an empty array.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
        public event TotalsChange TotalsChangedEvent
        {
            add
            {
                y += value;
            }
            remove
            {
                y -= value;
            }
        }
    }
}
