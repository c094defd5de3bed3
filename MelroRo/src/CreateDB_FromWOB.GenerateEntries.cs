/*
 * Turns one source entry row into a pair of rows in OA_Entries: a main debit entry and a counter
 * credit entry linked to it through MainEntryID. Generate_Entries first finds both accounts in the
 * shared Accounts table and picks the currency IDs. It derives two rates and two rounded
 * equivalents from the OA_Rates history or from the row's fixed rate in CURS, and fills the stock
 * fields for the sides flagged by STOK_D and STOK_K. When an account's Comment names a currency,
 * it recomputes that side's amount and rates. ErrorAnalizer is checked after each table fill or
 * command, so the first failure returns false. The main row must be inserted first, because the
 * counter row takes its MainEntryID from MAX(OA_EntriesID).
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.SqlClient;
using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;


namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        #region Generate Entries
        /// <summary>
        /// Returns true once both entries are inserted and the transaction is updated. It returns
        /// false as soon as an account is missing from Accounts or ErrorAnalizer reports a failure,
        /// and any writes this call already made stay in place. MaxTransactionID is spliced into
        /// SQL as the parent transaction. RegisterCurrenciesName1 and RegisterCurrenciesName2 are
        /// compared with MON_TYPE and with the account Comments. SequenceNumber is a by-value copy,
        /// so the increment inside is not seen by the caller.
        /// </summary>
        bool Generate_Entries(DataRow WOBEntries, string MaxTransactionID, string RegisterCurrenciesName1, string RegisterCurrenciesName2, int SequenceNumber, int OA_CostCentreID)
        {
            #region Init

            // IDs and names are kept as strings because they are spliced straight into SQL text;
            // an empty ID is later written as NULL.
            string sQL_OA_Acc = "";
            string sQL_OA_OpCor_Acc = "";
            string Comment_Acc1 = "";
            string Comment_Acc2 = "";
            string OA_Acc_Currency = "";
            string OA_OACor_Acc_Currency = "";

            // Rows.Find works on the primary key of Accounts, so the trimmed account code either
            // returns its chart row or null; the DEBET account becomes the main entry's account.
            if (Accounts.Rows.Find(WOBEntries["DEBET"].ToString().Trim()) != null)
            {
                sQL_OA_Acc = Accounts.Rows.Find(WOBEntries["DEBET"].ToString().Trim())["OA_AccountsID"].ToString();
            }
            else
            {
                // A missing account is logged as an information-type error and the row is dropped
                // before anything is written to the database.
                NewDataBase.ErrorAdd(-1, MyVELVETRO_Tools.TranslateString("<T>Account in entry list does not exists in chart of accounts</T> [" + WOBEntries["DEBET"].ToString().Trim() + "]", MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", ErrorTypeENUM.ErrorType_Information, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                return false;
            }

            // KREDIT is resolved the same way and becomes the counter entry's account.
            if (Accounts.Rows.Find(WOBEntries["KREDIT"].ToString().Trim()) != null)
            {
                sQL_OA_OpCor_Acc = Accounts.Rows.Find(WOBEntries["KREDIT"].ToString().Trim())["OA_AccountsID"].ToString();
            }
            else
            {
                NewDataBase.ErrorAdd(-1, MyVELVETRO_Tools.TranslateString("<T>Account in entry list does not exists in chart of accounts</T> [" + WOBEntries["KREDIT"].ToString().Trim() + "]", MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", ErrorTypeENUM.ErrorType_Information, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                return false;
            }

            // Each account's Comment column is used as a currency name; when it is not empty it
            // later replaces the entry currency for that side and drives the per-side rate
            // recalculation.
            if (Accounts.Rows.Find(WOBEntries["DEBET"].ToString().Trim()) != null)
            {
                Comment_Acc1 = Accounts.Rows.Find(WOBEntries["DEBET"].ToString().Trim())["Comment"].ToString();
            }
            else
            {
                NewDataBase.ErrorAdd(-1, MyVELVETRO_Tools.TranslateString("<T>Account in entry list does not exists in chart of accounts</T> [" + WOBEntries["DEBET"].ToString().Trim() + "]", MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", ErrorTypeENUM.ErrorType_Information, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                return false;
            }

            if (Accounts.Rows.Find(WOBEntries["KREDIT"].ToString().Trim()) != null)
            {
                Comment_Acc2 = Accounts.Rows.Find(WOBEntries["KREDIT"].ToString().Trim())["Comment"].ToString();
            }
            else
            {
                NewDataBase.ErrorAdd(-1, MyVELVETRO_Tools.TranslateString("<T>Account in entry list does not exists in chart of accounts</T> [" + WOBEntries["KREDIT"].ToString().Trim() + "]", MyDORVOTRO_Interface, "MelroRo"), "Please correct this type of error in OA 5 and launch convertor again.", "", ErrorTypeENUM.ErrorType_Information, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                return false;
            }

            // A blank MON_TYPE means the amount is taken as the first register currency; both
            // sides start with the same currency ID, and RATEMONTYPE or the account Comments may
            // change it later.
            if (string.IsNullOrWhiteSpace(WOBEntries["MON_TYPE"].ToString().Trim()))
            {
                OA_Acc_Currency = OA_OACor_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + RegisterCurrenciesName1.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            }
            else
            {
                OA_Acc_Currency = OA_OACor_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + WOBEntries["MON_TYPE"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            }
            // This ID is used only when a fixed rate has to be converted for an entry whose
            // currency is neither register currency.
            string RateFIXED_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + RegisterCurrenciesName2.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            string sQLRate1 = "0";
            string sQLRate2 = "0";
            // IsRateFixed goes into both inserts as the text of the bool, True or False.
            bool IsRateFixed = false;

            string OA_EqAmount1 = "0";
            string OA_EqAmount2 = "0";

            #endregion

            #region Get Rates for Acc and OpCor Acc

            // One DataTable serves this entry-currency lookup and the account-currency lookups
            // further down.
            DataTable OA_Rates = new DataTable();

            // A row without a date (empty or the zero date) is compared with NULL in the rate
            // lookups, so no rate is found for it.
            string EntryDate = ((WOBEntries["DATE"].ToString() == "" || WOBEntries["DATE"].ToString() == "0-00-00 00:00:00") ? "NULL" : "'" + WOBEntries["DATE"].ToString().Trim().Replace("'", "''") + "'");
            // Takes the newest rate dated on or before the entry for the entry currency; Rate
            // feeds the first equivalent and Rate2 the second.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [Rate], [Rate2], [NumberOfUnits], [NumberOfUnits2] FROM [OA_Rates] WHERE Date <= " + EntryDate + " AND OA_CurrenciesID = '" + OA_Acc_Currency + "' ORDER BY [Date] DESC", OA_Rates, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            // ErrorAnalizer is checked after each fill or command; false ends the row with nothing
            // more written.
            if (!ErrorAnalizer())
            {
                return false;
            }

            // Stored rates are per NumberOfUnits, so each one is divided down to a per-unit rate;
            // for example, Rate 25.5 with NumberOfUnits 100 gives 0.255000000.
            if (OA_Rates.Rows.Count != 0)
            {
                sQLRate1 = OA_Rates.Rows[0]["Rate"].ToString();
                sQLRate2 = OA_Rates.Rows[0]["Rate2"].ToString();
                if (OA_Rates.Rows[0]["NumberOfUnits"].ToString() != "")
                {
                    sQLRate1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(sQLRate1, 8) / MyORIS_Tools.GetDoubleValue(OA_Rates.Rows[0]["NumberOfUnits"].ToString(), 8)).ToString("0.000000000"));
                }
                if (!ErrorAnalizer())
                {
                    return false;
                }

                if (OA_Rates.Rows[0]["NumberOfUnits2"].ToString() != "")
                {
                    sQLRate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(sQLRate2, 8) / MyORIS_Tools.GetDoubleValue(OA_Rates.Rows[0]["NumberOfUnits2"].ToString(), 8)).ToString("0.000000000"));
                }
            }
            else
            {
                // Hardcoded EMU Values
                sQLRate1 = "1";
                sQLRate2 = "0";
                // With no stored rate, an entry in the first register currency, or with a blank
                // MON_TYPE, keeps rates 1 and 0; any other currency gets 0 and 1.
                if (!string.IsNullOrWhiteSpace(WOBEntries["MON_TYPE"].ToString().Trim()) && WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName1)
                {
                    sQLRate1 = "0";
                    sQLRate2 = "1";
                }
            }

            // A non-zero CURS marks the rate as fixed, and the branch taken depends on which
            // register currency MON_TYPE matches; a blank MON_TYPE normally falls to the last
            // branch.
            if (MyORIS_Tools.GetDoubleValue(WOBEntries["CURS"].ToString().Trim(), 8) != 0)
            {
                IsRateFixed = true;

                // An amount already in the first register currency is its own first equivalent,
                // and the second equivalent uses the stored Rate2 rather than CURS.
                if (WOBEntries["MON_TYPE"].ToString().Trim() == RegisterCurrenciesName1)
                {
                    // Formatting to nine decimals and trimming trailing zeros turns 12.5 into
                    // "12.5" and 100 into "100."; the rounding step below parses these back.
                    OA_EqAmount1 = (MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                    OA_EqAmount2 = (MyORIS_Tools.GetDoubleValue(sQLRate2, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                }
                else if (WOBEntries["MON_TYPE"].ToString().Trim() == RegisterCurrenciesName2)
                {
                    // For an amount in the second register currency, CURS becomes the first rate;
                    // MONEY 100 with CURS 2 gives a first equivalent of 200 and a second
                    // equivalent of 100.
                    sQLRate1 = WOBEntries["CURS"].ToString().Trim();

                    OA_EqAmount1 = (MyORIS_Tools.GetDoubleValue(sQLRate1, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                    OA_EqAmount2 = (MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                }
                else
                {
                    // For any other currency, CURS is the first rate and the second is CURS
                    // divided by the latest stored Rate of the second register currency, read
                    // without NumberOfUnits scaling. For example, CURS 4 over Rate 2 gives 2, and
                    // a missing or zero stored rate leaves the second rate at 0.
                    sQLRate1 = WOBEntries["CURS"].ToString().Trim();

                    string RateFIXED_Currency_Rate = MyORIS_Tools.GetValue("SELECT TOP (1) [Rate] FROM [OA_Rates] WHERE Date <= " + EntryDate + " AND OA_CurrenciesID = " + RateFIXED_Currency + " ORDER BY [Date] DESC", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    sQLRate2 = "0";
                    if (MyORIS_Tools.GetDoubleValue(RateFIXED_Currency_Rate, 8) != 0)
                    {
                        sQLRate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(sQLRate1, 8) / MyORIS_Tools.GetDoubleValue(RateFIXED_Currency_Rate, 8)).ToString("0.000000000"));
                    }

                    OA_EqAmount1 = (MyORIS_Tools.GetDoubleValue(sQLRate1, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                    OA_EqAmount2 = (MyORIS_Tools.GetDoubleValue(sQLRate2, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                }
            }
            else
            {
                // Without a fixed rate, both equivalents are MONEY times the looked-up or default
                // rates; MONEY 50 with rates 1 and 0 gives 50 and 0.
                OA_EqAmount1 = (MyORIS_Tools.GetDoubleValue(sQLRate1, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
                OA_EqAmount2 = (MyORIS_Tools.GetDoubleValue(sQLRate2, 8) * MyORIS_Tools.GetDoubleValue(WOBEntries["MONEY"].ToString().Trim(), 8)).ToString("0.000000000").TrimEnd(new char[] { '0' });
            }

            // The counter entry starts with the same rates; they differ only when the credit
            // account's Comment names a currency.
            string OA_OpCor_Rate1 = sQLRate1;
            string OA_OpCor_Rate2 = sQLRate2;
            #endregion

            #region Stock Fields

            // Stock unit ID for the VELU unit name; it is attached only to the sides flagged by
            // STOK_D or STOK_K.
            string sQLItem = MyORIS_Tools.GetValue("SELECT OA_StockUnitsID FROM [OA_StockUnits] WHERE Unit = N'" + WOBEntries["VELU"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            string StockIndebetdebetQuantity = WOBEntries["QTY"].ToString().Trim();
            string StockIndebetdebetQuantityDenominator = WOBEntries["QTY_VELU"].ToString().Trim();
            string StoreIndebetdebetQuantityPerItem = "1";

            // The per-item quantity is QTY divided by QTY_VELU in invariant format, so QTY 10 and
            // QTY_VELU 4 give "2.5"; it stays "1" when GetIntValue reads the denominator as zero.
            if (MyORIS_Tools.GetIntValue(StockIndebetdebetQuantityDenominator) != 0)
            {
                double StoreIndebetdebetQuantityPerItemYode = MyORIS_Tools.GetDoubleValue(StockIndebetdebetQuantity, 8) / MyORIS_Tools.GetDoubleValue(StockIndebetdebetQuantityDenominator, 8);
                StoreIndebetdebetQuantityPerItem = StoreIndebetdebetQuantityPerItemYode.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Stock fields default to no item and zero quantities, so an unflagged side is
            // inserted with a NULL stock unit and zeros.
            string sQLItemID1 = "";
            string OpCor_sQLStok2 = "";
            string sQLStockIndebetdebetQty1 = "0";
            string OpCor_sQLStockIndebetdebetQty2 = "0";
            string sQLStockIndebetdebetValue1 = "0";
            string OpCor_sQLStockIndebetdebetValue2 = "0";
            string OpCor_sQLQtyUnit1 = "0";
            string sQLQtyUnit2 = "0";

            // Cashflow category
            int sQLCashFlowCategory = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_CashflowCategoriesID FROM [OA_CashflowCategories] WHERE Abridgment = N'" + WOBEntries["ANALIZEFIELD"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout));

            // Memorial
            string Memorial = WOBEntries["MEMORIAL"].ToString() == "0" ? "NULL" : ("'" + WOBEntries["MEMORIAL"].ToString().Replace("'", "''") + "'");

            // Rounding ammounts
            OA_EqAmount1 = MyORIS_Tools.SQLNumber(Round(decimal.Parse(OA_EqAmount1), 2).ToString("0.000000000"));
            // Both equivalents are rounded to two decimals with the class's Round helper and
            // reformatted for SQL. Every later rate computed as an equivalent divided by an amount
            // uses these rounded values.
            OA_EqAmount2 = MyORIS_Tools.SQLNumber(Round(decimal.Parse(OA_EqAmount2), 2).ToString("0.000000000"));

            // Debit
            if (WOBEntries["STOK_D"].ToString().Trim() == "1")
            {
                // A debit stock flag puts the item, QTY into Stock, QTY_VELU into Quantity and the
                // per-item quantity into StockRegisterRate on the main entry.
                sQLItemID1 = sQLItem;
                sQLStockIndebetdebetQty1 = StockIndebetdebetQuantity;
                sQLStockIndebetdebetValue1 = StockIndebetdebetQuantityDenominator;
                sQLQtyUnit2 = StoreIndebetdebetQuantityPerItem;
            }

            // Credit
            if (WOBEntries["STOK_K"].ToString().Trim() == "1")
            {
                // A credit stock flag fills the same fields for the counter entry, where they are
                // negated on insert.
                OpCor_sQLStok2 = sQLItem;
                OpCor_sQLStockIndebetdebetQty2 = StockIndebetdebetQuantity;
                OpCor_sQLStockIndebetdebetValue2 = StockIndebetdebetQuantityDenominator;
                OpCor_sQLQtyUnit1 = StoreIndebetdebetQuantityPerItem;

                // FIFO LIFO
                string WriteOffMethod = string.IsNullOrEmpty(WOBEntries["FIFOLIFO"].ToString().Trim()) || int.Parse(WOBEntries["FIFOLIFO"].ToString().Trim()) > 3 ? "0" : WOBEntries["FIFOLIFO"].ToString().Trim();
                // A blank FIFOLIFO, or a value above 3, stores write-off method 0 on the credit
                // account; otherwise the raw value is stored, and non-numeric text makes int.Parse
                // throw. This update runs before either entry is inserted.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [WriteOffMethod] = " + WriteOffMethod + " WHERE [OA_AccountsID] = " + sQL_OA_OpCor_Acc, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                if (!ErrorAnalizer())
                {
                    return false;
                }
            }
            #endregion

            #region Insert Main Entry

            // Each side's amount starts as the raw MONEY text in the entry currency and is
            // replaced when its account's Comment names a currency.
            string OpCor_sQLOpEdAmount1 = WOBEntries["MONEY"].ToString().Trim().Replace("'", "''");
            string OpCor_sQLOpEdAmount2 = WOBEntries["MONEY"].ToString().Trim().Replace("'", "''");

            // RATE "1" writes both entries with zero amounts, a zero second rate and a zero second
            // equivalent, but keeps the first rates and first equivalent. The currency then comes
            // from RATEMONTYPE, or else from each account's Comment.
            if (WOBEntries["RATE"].ToString() == "1")
            {
                OpCor_sQLOpEdAmount1 = "0";
                OpCor_sQLOpEdAmount2 = "0";
                sQLRate2 = "0";
                OA_OpCor_Rate2 = "0";
                OA_EqAmount2 = "0";

                if (WOBEntries["RATEMONTYPE"].ToString() == "")
                {
                    if (Comment_Acc1 != "")
                    {
                        OA_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + Comment_Acc1.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    }
                    if (Comment_Acc2 != "")
                    {
                        OA_OACor_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + Comment_Acc2.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    }
                }
                else
                {
                    // A non-empty RATEMONTYPE is looked up as an N'' literal and applied to both
                    // sides.
                    OA_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = N'" + WOBEntries["RATEMONTYPE"].ToString().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                    OA_OACor_Acc_Currency = OA_Acc_Currency;
                }

            }
            else
            {
                // On the debit side, a currency named in the Comment re-expresses the main amount
                // in that currency, and the rates become the equivalents divided by that amount.
                if (Comment_Acc1 != "")
                {
                    // When the Comment is the first register currency, rate1 is 1 and the amount
                    // becomes the first equivalent unless MON_TYPE already is that currency;
                    // equivalents 200 and 100 with amount 200 give rate2 0.5.
                    if (Comment_Acc1 == RegisterCurrenciesName1)
                    {
                        sQLRate1 = "1";
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName1)
                        {
                            OpCor_sQLOpEdAmount1 = OA_EqAmount1;
                        }
                        // A zero amount sets the rate to 0 instead of dividing by zero.
                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8) == 0)
                        {
                            sQLRate2 = "0";
                        }
                        else
                        {
                            sQLRate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount2, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8)).ToString("0.000000000"));
                        }
                    }
                    else if (Comment_Acc1 == RegisterCurrenciesName2)
                    {
                        // The mirror case for the second register currency sets rate2 to 1, makes
                        // the amount the second equivalent and gives rate1 as Eq1 over it; 200
                        // over 100 gives 2.
                        sQLRate2 = "1";
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName2)
                        {
                            OpCor_sQLOpEdAmount1 = OA_EqAmount2;
                        }
                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8) == 0)
                        {
                            sQLRate1 = "0";
                        }
                        else
                        {
                            sQLRate1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8)).ToString("0.000000000"));
                        }
                    }
                    else
                    {
                        // For any other currency, its newest rate on or before the entry date is
                        // read by name through the join and scaled by NumberOfUnits. The amount
                        // becomes Eq1 divided by that rate: Eq1 200 at rate 4 gives 50, so rate1
                        // is 4 and rate2 is Eq2 over 50.
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [Rate], [NumberOfUnits] FROM [OA_Currencies] RIGHT JOIN [OA_Rates] ON [OA_Currencies].[OA_CurrenciesID] = [OA_Rates].[OA_CurrenciesID] WHERE Date <= " + EntryDate + " AND Currency = '" + Comment_Acc1.Replace("'", "''") + "' ORDER BY [Date] DESC", OA_Rates, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                        string CurrencyRate = "0";
                        if (OA_Rates.Rows.Count != 0)
                        {
                            CurrencyRate = OA_Rates.Rows[0]["Rate"].ToString();
                            if (OA_Rates.Rows[0]["NumberOfUnits"].ToString() != "")
                            {
                                CurrencyRate = (MyORIS_Tools.GetDoubleValue(CurrencyRate, 8) / MyORIS_Tools.GetDoubleValue(OA_Rates.Rows[0]["NumberOfUnits"].ToString(), 8)).ToString();
                            }
                        }
                        else
                        {
                            // Euro is hard coded to 1
                            CurrencyRate = "1";
                            // When no rate is stored, 1 is used only if MON_TYPE is the first
                            // register currency; otherwise it is 0.
                            if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName1)
                            {
                                CurrencyRate = "0";
                            }
                        }

                        // If MON_TYPE already is the account's currency, MONEY stays as the
                        // amount.
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != Comment_Acc1)
                        {
                            OpCor_sQLOpEdAmount1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(CurrencyRate, 8)).ToString("0.000000000"));
                        }

                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8) == 0)
                        {
                            sQLRate1 = "0";
                            sQLRate2 = "0";
                        }
                        else
                        {
                            sQLRate1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8)).ToString("0.000000000"));
                            sQLRate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount2, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8)).ToString("0.000000000"));
                        }
                    }
                    // Whichever branch ran, the debit entry's currency becomes the ID of the
                    // Comment currency.
                    OA_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + Comment_Acc1.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                }

                // The credit side repeats the same three cases with its own amount and the counter
                // rates; in the other-currency case it also starts from Eq1 divided by the
                // currency rate.
                if (Comment_Acc2 != "")
                {
                    if (Comment_Acc2 == RegisterCurrenciesName1)
                    {
                        OA_OpCor_Rate1 = "1";
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName1)
                        {
                            OpCor_sQLOpEdAmount2 = OA_EqAmount1;
                        }
                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8) == 0)
                        {
                            OA_OpCor_Rate2 = "0";
                        }
                        else
                        {
                            OA_OpCor_Rate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount2, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8)).ToString("0.000000000"));
                        }
                    }
                    else if (Comment_Acc2 == RegisterCurrenciesName2)
                    {
                        OA_OpCor_Rate2 = "1";
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName2)
                        {
                            OpCor_sQLOpEdAmount2 = OA_EqAmount2;
                        }
                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8) == 0)
                        {
                            OA_OpCor_Rate1 = "0";
                        }
                        else
                        {
                            OA_OpCor_Rate1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8)).ToString("0.000000000"));
                        }
                    }
                    else
                    {
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [Rate], [NumberOfUnits] FROM [OA_Currencies] RIGHT JOIN [OA_Rates] ON [OA_Currencies].[OA_CurrenciesID] = [OA_Rates].[OA_CurrenciesID] WHERE Date <= " + EntryDate + " AND Currency = '" + Comment_Acc2.Replace("'", "''") + "' ORDER BY [Date] DESC", OA_Rates, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                        string CurrencyRate = "0";
                        if (OA_Rates.Rows.Count != 0)
                        {
                            CurrencyRate = OA_Rates.Rows[0]["Rate"].ToString();
                            if (OA_Rates.Rows[0]["NumberOfUnits"].ToString() != "")
                            {
                                CurrencyRate = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(CurrencyRate, 8) / MyORIS_Tools.GetDoubleValue(OA_Rates.Rows[0]["NumberOfUnits"].ToString(), 8)).ToString("0.000000000"));
                            }
                        }
                        else
                        {
                            // Euro is hard coded to 1
                            CurrencyRate = "1";
                            if (WOBEntries["MON_TYPE"].ToString().Trim() != RegisterCurrenciesName1)
                            {
                                CurrencyRate = "0";
                            }
                        }
                        if (WOBEntries["MON_TYPE"].ToString().Trim() != Comment_Acc2)
                        {
                            OpCor_sQLOpEdAmount2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(CurrencyRate, 8)).ToString("0.000000000"));
                        }
                        if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8) == 0)
                        {
                            OA_OpCor_Rate1 = "0";
                            OA_OpCor_Rate2 = "0";
                        }
                        else
                        {
                            OA_OpCor_Rate1 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8)).ToString("0.000000000"));
                            OA_OpCor_Rate2 = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(OA_EqAmount2, 8) / MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8)).ToString("0.000000000"));
                        }
                    }
                    // The counter entry's currency follows the credit account's Comment.
                    OA_OACor_Acc_Currency = MyORIS_Tools.GetValue("SELECT OA_CurrenciesID FROM [OA_Currencies] WHERE Currency = '" + Comment_Acc2.Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
                }
            }

            // Both entries are flagged as reversed when the main amount is negative, so the
            // counter entry's flag follows the debit amount, not its own sign.
            bool isReverseEntry = false;
            // check if amount is reversed
            if (MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount1, 8) < 0)
            {
                isReverseEntry = true;
            }

            // The main entry is written with MainEntry 1, OA_CostUnitID fixed at 1 and Memorial
            // always NULL, with STORY as the comment and REL_DOC as the related document. A zero
            // cost centre, or a cashflow category with no matching Abridgment, is written as NULL.
            // SequenceNumber++ writes the current value and leaves the next one for the counter
            // entry, for example 5 here and 6 below.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Entries] " +
                                                "(OA_AccountsID,Amount,OA_CurrenciesID,OA_TransactionsID,MainEntry,OA_CostCentreID,OA_CostUnitID,Comment,OA_CashflowCategoriesID,Memorial,Rate,Rate2,IsRateFixed,Equivalent,Equivalent2,OA_StockUnitsID,Stock,Quantity,IsReverseEntry,SequenceNumber,StockRegisterRate,WOB_RelatedDocNumber)" +
                                                "  VALUES (" + (sQL_OA_Acc == "" ? ("NULL") : ("'" + sQL_OA_Acc + "'")) +
                                                ",'" + MyORIS_Tools.SQLNumber(OpCor_sQLOpEdAmount1) +
                                                "'," + (OA_Acc_Currency == "" ? "NULL" : "'" + OA_Acc_Currency + "'") +
                                                ",'" + MaxTransactionID +
                                                "',1," + (OA_CostCentreID == 0 ? "NULL" : OA_CostCentreID.ToString()) +
                                                ",1,N'" + WOBEntries["STORY"].ToString().Trim().Replace("'", "''") + 
                                                "'," + (sQLCashFlowCategory == 0 ? "NULL" : sQLCashFlowCategory.ToString()) +
                                                ",NULL,'" + MyORIS_Tools.SQLNumber(sQLRate1).Replace("'", "''") +
                                                "','" + MyORIS_Tools.SQLNumber(sQLRate2) +
                                                "','" + IsRateFixed +
                                                "','" + MyORIS_Tools.SQLNumber(OA_EqAmount1) +
                                                "','" + MyORIS_Tools.SQLNumber(OA_EqAmount2) +
                                                "'," + (sQLItemID1 == "" ? "NULL" : ("'" + sQLItemID1 + "'")) +
                                                ",'" + sQLStockIndebetdebetQty1.Replace("'", "''") +
                                                "','" + sQLStockIndebetdebetValue1.Replace("'", "''") +
                                                "','" + isReverseEntry + 
                                                "','" + (SequenceNumber++) +
                                                "','" + sQLQtyUnit2 +
                                                "',N'" + WOBEntries["REL_DOC"].ToString().Trim().Replace("'", "''") +
                                                "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            // Returning here means no counter entry is written for a failed main insert.
            if (!ErrorAnalizer())
            {
                return false;
            }

            // The newest OA_EntriesID is taken to be the main entry just inserted, which holds
            // only while nothing else inserts into OA_Entries between the two statements; an empty
            // result becomes a NULL MainEntryID.
            string OA_OpCor_EntriesID = MyORIS_Tools.GetValue("SELECT MAX (OA_EntriesID) FROM [OA_Entries] ", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            // The counter entry has MainEntry 0 and links to the main entry through MainEntryID.
            // Its amount, both equivalents, stock and quantity are negated so the pair offsets, so
            // an amount of 100 is written as -100. It alone carries the Memorial value, with "0"
            // written as NULL.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Entries] " +
                                                "(OA_AccountsID,Amount,OA_CurrenciesID,OA_TransactionsID,MainEntry,MainEntryID,OA_CostCentreID,OA_CostUnitID,Comment,OA_CashflowCategoriesID,Memorial,Rate,Rate2,IsRateFixed,Equivalent,Equivalent2,OA_StockUnitsID,Stock,Quantity,IsReverseEntry,SequenceNumber,StockRegisterRate,WOB_RelatedDocNumber)" +
                                                "  VALUES (" + (sQL_OA_OpCor_Acc == "" ? ("NULL") : ("'" + sQL_OA_OpCor_Acc + "'")) +
                                                ",'" + MyORIS_Tools.SQLNumber((-1 * MyORIS_Tools.GetDoubleValue(OpCor_sQLOpEdAmount2, 8)).ToString()) +
                                                "'," + (OA_OACor_Acc_Currency == "" ? "NULL" : "'" + OA_OACor_Acc_Currency + "'") +
                                                ",'" + MaxTransactionID +
                                                "',0," + (OA_OpCor_EntriesID == "" ? "NULL" : "'" + OA_OpCor_EntriesID + "'") +
                                                "," + (OA_CostCentreID == 0 ? "NULL" : OA_CostCentreID.ToString()) +
                                                ",1,N'" + WOBEntries["STORY"].ToString().Trim().Replace("'", "''") +
                                                "'," + (sQLCashFlowCategory == 0 ? "NULL" : sQLCashFlowCategory.ToString()) +
                                                "," + Memorial +
                                                ",'" + MyORIS_Tools.SQLNumber(OA_OpCor_Rate1).Replace("'", "''") +
                                                "','" + MyORIS_Tools.SQLNumber(OA_OpCor_Rate2) +
                                                "','" + IsRateFixed +
                                                "','" + MyORIS_Tools.SQLNumber((-1 * MyORIS_Tools.GetDoubleValue(OA_EqAmount1, 8)).ToString()) +
                                                "','" + MyORIS_Tools.SQLNumber((-1 * MyORIS_Tools.GetDoubleValue(OA_EqAmount2, 8)).ToString()) +
                                                "'," + (OpCor_sQLStok2 == "" ? "NULL" : ("'" + OpCor_sQLStok2 + "'")) +
                                                ",'" + MyORIS_Tools.SQLNumber((-1 * MyORIS_Tools.GetDoubleValue(OpCor_sQLStockIndebetdebetQty2, 8)).ToString()) +
                                                "','" + MyORIS_Tools.SQLNumber((-1 * MyORIS_Tools.GetDoubleValue(OpCor_sQLStockIndebetdebetValue2, 8)).ToString()) +
                                                "','" + isReverseEntry +
                                                "','" + (SequenceNumber) +
                                                "','" + OpCor_sQLQtyUnit1 +
                                                "',N'" + WOBEntries["REL_DOC"].ToString().Trim().Replace("'", "''") +
                                                "')", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            if (!ErrorAnalizer())
            {
                return false;
            }

            // The transaction's amount and currency are set from the raw MONEY and the debit
            // currency only while Amount is still NULL, so the first entry pair generated for a
            // transaction sets them and later pairs leave them unchanged.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [Amount] = '" + WOBEntries["MONEY"].ToString().Trim().Replace("'", "''") + "', [OA_CurrenciesID] = " + (OA_Acc_Currency == "" ? "NULL" : "'" + OA_Acc_Currency + "'") + " WHERE [OA_TransactionsID] = " + MaxTransactionID + " AND [Amount] IS NULL", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            if (!ErrorAnalizer())
            {
                return false;
            }
            #endregion


            // Reaching this line means the account lookups, both inserts and the transaction
            // update all passed ErrorAnalizer.
            return true;
        }
        #endregion
    }
}
