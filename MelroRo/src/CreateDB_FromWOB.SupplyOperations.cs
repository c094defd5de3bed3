/*
 * Copies legacy source tables into the new database using SQL text built by string concatenation.
 * It first adds item cards with their stock units, then supply documents with their
 * counterparties, addresses, transactions and line entries. Both import methods walk DataTables
 * row by row and look up existing rows before inserting. They read newly assigned ids back with
 * MAX queries, so each insert has to finish before the next lookup. After each write ErrorAnalizer
 * is consulted, and a false result makes the method return false at once; Fill_ITEMSADDITIONS also
 * writes codes back into the source rows.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using SD = System.Drawing;
using SIO = System.IO;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable
    {
        #region Method
        // -------------------------------------------------------------------------------------------------------
        // Объявление методов класса
        // -------------------------------------------------------------------------------------------------------

        private decimal Round(decimal number, int digit)
        {
            // Rounds half away from zero to digit places by working on the magnitude, testing its
            // fractional part against 0.5 and restoring the sign at the end. family is an int, so
            // digit must lie between 0 and 9 for 10^digit to fit; a negative digit makes family 0.
            int family = (int)Math.Pow(10, digit);
            decimal scaled = number * family;

            // Working on the magnitude keeps the ulong casts below from seeing a negative value.
            if (number < 0)
            {
                scaled *= -1;
            }

            decimal corrector;

            // For a magnitude of at least 1, the remainder after dividing by its truncated whole
            // part is exactly the fractional part, e.g. 234.5 % 234 = 0.5. Below 1 the whole part
            // is 0, so the magnitude itself is the fraction.
            if ((ulong)(scaled) != 0)
            {
                corrector = scaled % (decimal)(ulong)(scaled);
            }
            else
            {
                corrector = scaled;
            }

            // Worked example: Round(2.345m, 2) gives scaled = 234.5 and a remainder of 0.5, which is
            // not below 0.5, so the result is (ulong)235.5 / 100 = 2.35.
            if (corrector < 0.5m)
            {
                // Truncating through ulong drops the fraction. scaled is never negative here, so the
                // cast stays valid, but it also caps scaled at ulong range.
                corrector = ((ulong)scaled) / (decimal)family;
            }
            else
            {
                corrector = ((ulong)(scaled + 1)) / (decimal)family;
            }

            // Restoring the sign makes negatives round symmetrically, e.g. Round(-2.345m, 2) gives
            // -2.35.
            if (number < 0)
            {
                corrector *= -1;
            }

            return corrector;
        }

        /// <summary>
        /// Makes sure each source row matches an item in OA_Items by name or by code, with its unit
        /// in OA_StockUnits. Returns true after the last row.
        /// </summary>
        private bool Fill_ITEMSADDITIONS(DataTable SourceTD)
        {
            // Перенос карточек товара
            int RecordNumber = 1;
            // Progress is shown once per 1% of rows. With 250 rows step is 2, so every second row
            // updates the status bar; with fewer than 100 rows step is 0 and no progress is shown.
            long step = SourceTD.Rows.Count / 100;
            int x = SourceTD.Rows.Count;
            foreach (DataRow row in SourceTD.Rows)
            {
                if (step != 0 && RecordNumber % step == 0)
                {
                    MyDORVOTRO_Interface.SetStatusBarLabel("LSTO -> OA_Items. " + MyDORVOTRO_Interface.TextualProgress(x, RecordNumber, 20, ".", "|") + " " + x + "/" + RecordNumber);
                }

                RecordNumber++;
                bool IsNewItem = false;

                // Создание ед. изм.
                string MeasID = MyORIS_Tools.GetValue(@"SELECT OA_StockUnitsID FROM [OA_StockUnits] WHERE Unit = N'" + row["DIM"].ToString().Trim().Replace("'", "''") + @"'",
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                // The unit is matched on the trimmed DIM text. When it is missing it is inserted,
                // and its id is taken as the table's largest id, which relies on the row just
                // inserted holding that maximum.
                if (MeasID == "")
                {
                    MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_StockUnits] (Unit)  VALUES (N'" + row["DIM"].ToString().Trim().Replace("'", "''") + @"')",
                                 NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                    if (!ErrorAnalizer())
                    {
                        return false;
                    }
                    MeasID = MyORIS_Tools.GetValue(@"SELECT MAX(OA_StockUnitsID) FROM [OA_StockUnits]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                }

                // Three branches choose the item code: the row's own Code, else its barcode, else
                // a generated bracketed number.
                if (row["Code"].ToString().Trim() != "")
                {
                    // An existing item with the same name blocks creation even when the code
                    // differs, and an existing item with the same code blocks it as well.
                    if (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Name = N'" + row["NAME"].ToString().Trim().Replace("'", "''") + @"'",
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                    {
                        if (string.IsNullOrWhiteSpace(row["Code"].ToString().Trim()) || MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Code = " +
                        QuotedValue(row["Code"]),
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                        {
                            IsNewItem = true;
                        }
                    }

                    if (IsNewItem)
                    {
                        MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_Items] (Code,Name,OA_StockUnitsID)  VALUES ('" + row["Code"].ToString().Trim().Replace("'", "''") + @"',N'" +
                        row["NAME"].ToString().Trim().Replace("'", "''") + @"'," + MeasID + @")",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                    }
                }
                else if (row["RS_BAR_CODE"].ToString().Trim() != "")
                {
                    // Same checks as the Code branch, with the barcode serving as the item code.
                    if (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Name = N'" + row["NAME"].ToString().Trim().Replace("'", "''") + @"'",
                                 NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                    {
                        if (string.IsNullOrWhiteSpace(row["RS_BAR_CODE"].ToString().Trim()) || MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Code = " +
                                QuotedValue(row["RS_BAR_CODE"]),
                                     NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                        {
                            IsNewItem = true;
                        }
                    }

                    if (IsNewItem)
                    {
                        MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_Items] (Code,Name,OA_StockUnitsID)  VALUES ('" + row["RS_BAR_CODE"].ToString().Trim().Replace("'", "''") + @"',N'" +
                        row["NAME"].ToString().Trim().Replace("'", "''") + @"'," + MeasID + @")",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Here Code and RS_BAR_CODE are both blank after trimming, so the barcode test
                    // always passes and only the name decides whether the item is new.
                    if (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Name = N'" + row["NAME"].ToString().Trim().Replace("'", "''") + @"'",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                    {
                        if (string.IsNullOrWhiteSpace(row["RS_BAR_CODE"].ToString().Trim()) || MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT COUNT (*) FROM [OA_Items] WHERE Code = " +
                        QuotedValue(row["RS_BAR_CODE"]),
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) == 0)
                        {
                            IsNewItem = true;
                        }
                    }

                    if (IsNewItem)
                    {
                        // The generated code is the next item id in brackets, e.g. a largest
                        // OA_ItemsID of 41 gives "[42]". It is written back into the source row so
                        // the row carries the code the item was stored with.
                        int ind = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(@"SELECT MAX(OA_ItemsID) FROM [OA_Items]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null)) + 1;
                        row["Code"] = "[" + ind + "]";
                        MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_Items] (Code,Name,OA_StockUnitsID)  VALUES ('[" + ind + @"]',N'" + row["NAME"].ToString().Trim().Replace("'", "''") + @"'," + MeasID + @")",
                        NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // For a name that already exists, the stored code is copied into the
                        // source row instead, so the row carries a code in both cases.
                        row["Code"] = MyORIS_Tools.GetValue(@"SELECT [Code] FROM [OA_Items] WHERE Name = N'" + row["NAME"].ToString().Trim().Replace("'", "''") + @"'",
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// For each header row of doc type '7' in SourceTD1, each SourceTD2 row matched to it
        /// becomes one transaction, after its buyer and addresses are ensured. SourceTD3 rows whose
        /// REC matches the header's POINTER become line entries of that transaction. Returns true
        /// once all headers are processed.
        /// </summary>
        private bool Fill_SUPPLYOPERATIONS(DataTable SourceTD1, DataTable SourceTD2, DataTable SourceTD3, DataTable SourceTD4)
        {
            int RecordNumber = 1;
            long step = SourceTD1.Select("doc = '7'").Length / 100;
            // The transaction type is looked up by a fixed GUID, and that id is stored quoted in
            // every transaction inserted here.
            string Transaction_Type = MyORIS_Tools.GetValue("SELECT OA_TransactionTypesID FROM [OA_TransactionTypes] WHERE GUID = '51FB3A8D-1B84-4668-B7F9-1F69D269E9B6'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

            // Each new transaction id is read back as the maximum after its insert, with 0 used
            // for an empty table before the first one.
            string TransactionID = MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
            TransactionID = TransactionID == "" ? "0" : TransactionID;

            int x = SourceTD1.Select("doc = '7'").Length;
            foreach (var row in SourceTD1.Select("doc = '7'"))
            {
                // отображение состояния в StatusBar
                if (step != 0 && RecordNumber % step == 0)
                {
                    MyDORVOTRO_Interface.SetStatusBarLabel("DOCUMENTS -> OA_Transactions(supply operations). " + MyDORVOTRO_Interface.TextualProgress(x, RecordNumber, 20, ".", "|") + " " + x + "/" + RecordNumber);
                }

                RecordNumber++;
                // Child rows are matched on PartiesID against the header's POINTER, so a header
                // with no match produces no transaction.
                foreach (var childRow in SourceTD2.Select("PartiesID = '" + row["POINTER"].ToString().Trim().Replace("'", "''") + "'"))
                {
                    string Date = childRow["InvoiceDate"].ToString().Trim();
                    // Date keeps the InvoiceDate text before its first space, so that text must
                    // contain a space. Date is only used below to detect an empty or 0-00-00 date.
                    Date = Date.Substring(0, Date.IndexOf(' '));
                    // The stored timestamp joins the first 10 characters of InvoiceDate with the
                    // converted InvoiceTime, so the date text must be at least 10 characters long.
                    string Datetime = childRow["InvoiceDate"].ToString().Trim().Substring(0, 10) + " " + WOBTimeToTime(childRow["InvoiceTime"].ToString().Trim());

                    string DebitorCreditor_ID = MyORIS_Tools.GetValue("SELECT OA_DebitorCreditorID FROM [OA_DebitorCreditor] WHERE Code = '" + childRow["BuyerCode"].ToString().Trim().Replace("'", "''") + "'",
                                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                    // An unknown buyer code creates a counterparty. Its id is predicted as MAX+1
                    // and used in later statements without being read back, which holds only when
                    // the new row receives that id. A blank buyer code is stored as that id in
                    // brackets, e.g. "[15]".
                    if (DebitorCreditor_ID == "")
                    {
                        DebitorCreditor_ID = MyORIS_Tools.GetValue("SELECT MAX(OA_DebitorCreditorID) FROM [OA_DebitorCreditor]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                        int Code = MyORIS_Tools.GetIntValue(DebitorCreditor_ID) + 1;
                        DebitorCreditor_ID = Code.ToString();
                        MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditor] (Code,Name,Address)  VALUES (N'" + (childRow["BuyerCode"].ToString().Trim() == "" ? "[" + DebitorCreditor_ID + "]" : childRow["BuyerCode"].ToString().Trim().Replace("'", "''")) + "',N'" + childRow["Buyer"].ToString().Trim().Replace("'", "''") + "',N'" + childRow["BuyerProviderAddress"].ToString().Trim().Replace("'", "''") + "')",
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // For a known buyer whose main address differs from this one, the new
                        // address is kept as an extra address of that counterparty unless it is
                        // already listed.
                        string dcAdress = MyORIS_Tools.GetValue("SELECT Address FROM [OA_DebitorCreditor] WHERE OA_DebitorCreditorID = " + DebitorCreditor_ID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                        if (dcAdress.Trim() != childRow["BuyerProviderAddress"].ToString().Trim())
                        {
                            string res = MyORIS_Tools.GetValue("SELECT OA_DebitorCreditorAddressesID FROM [OA_DebitorCreditorAddresses] WHERE Address = N'" + childRow["BuyerProviderAddress"].ToString().Trim().Replace("'", "''") + "' AND OA_DebitorCreditorID = " + DebitorCreditor_ID, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                            if (res == "")
                            {
                                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_DebitorCreditorAddresses] (OA_DebitorCreditorID,Address)  VALUES (" + DebitorCreditor_ID + ",N'" + childRow["BuyerProviderAddress"].ToString().Trim().Replace("'", "''") + "')",
                                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                            }

                            if (!ErrorAnalizer())
                            {
                                return false;
                            }
                        }
                    }

                    // OwnerAddress is compared as it stands against the trimmed seller address. A
                    // different address is added to OA_OwnerAddresses only if it is not there yet.
                    if (OwnerAddress != childRow["SellerProviderAddress"].ToString().Trim())
                    {
                        string oAdress = MyORIS_Tools.GetValue("SELECT OA_OwnerAddressesID FROM [OA_OwnerAddresses] WHERE Address = N'" + childRow["SellerProviderAddress"].ToString().Trim().Replace("'", "''") + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                        if (oAdress == "")
                        {
                            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_OwnerAddresses] (Address)  VALUES (N'" + childRow["SellerProviderAddress"].ToString().Trim().Replace("'", "''") + "')",
                                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                            if (!ErrorAnalizer())
                            {
                                return false;
                            }
                        }
                    }

                    // Gives a counterparty with no main address this buyer address. A counterparty
                    // inserted above already received the same field at insert.
                    string dcAdress1 = MyORIS_Tools.GetValue("SELECT Address FROM [OA_DebitorCreditor] WHERE OA_DebitorCreditorID = '" + DebitorCreditor_ID + "'", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                    if (dcAdress1 == "")
                    {
                        MyORIS_Tools.RunSQLCommand("UPDATE [OA_DebitorCreditor] SET [Address] = N'" + childRow["BuyerProviderAddress"].ToString().Trim().Replace("'", "''") + "' WHERE [OA_DebitorCreditorID] = " + DebitorCreditor_ID,
                            NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                        if (!ErrorAnalizer())
                        {
                            return false;
                        }
                    }

                    // DocumentDate is NULL for an empty or 0-00-00 date, and Amount comes from the
                    // header price. BuyerID and ReceiverID both get the counterparty id.
                    // RS_Waybill_ID and RS_VAT_ID take BdgDocumentMemo and BdgDocumentNubmber only
                    // when these parse as int, and are NULL otherwise. RS_Waybill_Number repeats
                    // NUMB.
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] (DocumentDate,DocumentNumber,Amount,Supplier,SupplierAddress,ReceiverAddress,BuyerID,ReceiverID,DocumentComment,OA_TransactionTypesID,RS_Waybill_ID,RS_Waybill_Number,RS_VAT_ID,RS_VAT_Number)  " +
                                               "VALUES (" + (Date == "" || Date == "0-00-00" ? "NULL," : "'" + Datetime.Replace("'", "''") + "',") + "N'" + row["NUMB"].ToString().Replace("'", "''") + "','" +
                                               row["price"].ToString().Trim().Replace("'", "''") + "',N'" +
                                               childRow["Seller"].ToString().Trim().Replace("'", "''") + "',N'" +
                                               childRow["SellerProviderAddress"].ToString().Trim().Replace("'", "''") + "',N'" +
                                               childRow["BuyerProviderAddress"].ToString().Trim().Replace("'", "''") + "'," +
                                               DebitorCreditor_ID + "," + DebitorCreditor_ID + ",N'" + childRow["Memo"].ToString().Trim().Replace("'", "''") + "','" + Transaction_Type + "'," +
                                               (row["BdgDocumentMemo"].ToString() == "" || !int.TryParse(row["BdgDocumentMemo"].ToString(), out _) ? "NULL," : "N'" + row["BdgDocumentMemo"].ToString() + "',") +
                                               "N'" + row["NUMB"].ToString().Replace("'", "''") + "'," +
                                               (row["BdgDocumentNubmber"].ToString() == "" || !int.TryParse(row["BdgDocumentNubmber"].ToString(), out _) ? "NULL," : "N'" + row["BdgDocumentNubmber"].ToString() + "',") +
                                               "N'" + row["OrgSaxazName"].ToString().Replace("'", "''") + "')",
                                NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                    if (!ErrorAnalizer())
                    {
                        return false;
                    }

                    // This must follow the successful insert so that it reads the id the insert
                    // received.
                    TransactionID = MyORIS_Tools.GetValue(@"SELECT MAX(OA_TransactionsID) FROM [OA_Transactions]", NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                    // Records the header's Tree_Point and the new transaction id as a
                    // comma-separated pair in the shared TreePointTransactionID collection.
                    TreePointTransactionID.Add(row["Tree_Point"].ToString().Trim() + "," + TransactionID);
                    // Line rows are matched by REC to the header's POINTER, not to the child row.
                    // When a header has several child rows, its line rows are added again under
                    // each of their transactions.
                    foreach (var row1 in SourceTD3.Select("REC = '" + row["POINTER"].ToString().Trim().Replace("'", "''") + "'"))
                    {
                        DataTable Select = new DataTable();
                        // Line rows with an empty Code, or whose code matches no item, are skipped
                        // without any error.
                        if (row1["Code"].ToString() != "")
                        {
                            // The trimmed code text is used as it is for the lookup, so codes
                            // such as "007", "[42]" or barcodes match their stored text.
                            string codeProd = row1["Code"].ToString().Trim();

                            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Code], [Name], [OA_StockUnitsID] FROM [OA_Items] WHERE Code = " + QuotedValue(codeProd),
                                Select, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                            if (!ErrorAnalizer())
                            {
                                return false;
                            }
                            if (Select.Rows.Count != 0)
                            {
                                string code = Select.Rows[0]["Code"].ToString();
                                string name = Select.Rows[0]["Name"].ToString();
                                string measmentID = Select.Rows[0]["OA_StockUnitsID"].ToString();
                                // The item id is fetched by the stored code of the item just
                                // found.
                                string ItemsID = MyORIS_Tools.GetValue("SELECT OA_ItemsID FROM [OA_Items] WHERE Code = '" + code.Replace("'", "''") + "'",
                                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);
                                // The unit price is PRISE divided by QTY, written with nine
                                // decimals, e.g. PRISE 12 and QTY 4 give 3.000000000. The insert
                                // below uses 0 instead when QTY is 0.
                                string Price = MyORIS_Tools.SQLNumber((MyORIS_Tools.GetDoubleValue(row1["PRISE"].ToString().Trim(), 8) / MyORIS_Tools.GetDoubleValue(row1["QTY"].ToString().Trim(), 8)).ToString("0.000000000"));
                                string Item_Unit = MyORIS_Tools.GetValue("SELECT [Unit] FROM [OA_StockUnits] WHERE [OA_StockUnitsID] = " + measmentID,
                                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, null, null);

                                // Amount, excise, VAT, their rates and the quantity are copied
                                // from the source row as quoted text, while Price is the computed
                                // figure. A missing unit id is stored as NULL.
                                MyORIS_Tools.RunSQLCommand(@"INSERT INTO [OA_ManagerialEntries] (OA_TransactionsID,OA_ItemsID,OA_StockUnitsID,Amount,Item,Price,Excise,ExciseRate,Quantity,VAT,VATRate,Unit,ItemCode) " +
                                                        @" VALUES (" + TransactionID + "," + ItemsID + "," + (measmentID == "" ? "NULL" : "'" + measmentID + "'") + "," +
                                                        QuotedValue(row1["PRISE"]) + ",N'" + name.Replace("'", "''") + "'," + (MyORIS_Tools.GetDoubleValue(row1["QTY"].ToString().Trim(), 8) == 0 ? "0" : Price) + "," + QuotedValue(row1["Axiz"]) + "," +
                                                        QuotedValue(row1["AxizProc"]) + "," + QuotedValue(row1["QTY"]) + "," + QuotedValue(row1["Vat"]) + "," + QuotedValue(row1["VatProc"]) + ",N'" + Item_Unit.Replace("'", "''") + "'," + QuotedValue(code) + ")",
                                    NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout, false, null, null);
                                if (!ErrorAnalizer())
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        private string WOBTimeToTime(string WOBTime)
        {
            // The source time is read as a number, divided by 100 and truncated to whole seconds,
            // then formatted as a TimeSpan. For example, 360000 gives 3600 seconds, "01:00:00",
            // and a day or more gains a day prefix such as "1.00:00:00".
            return TimeSpan.FromSeconds((int)(MyORIS_Tools.GetDoubleValue(WOBTime, 8) / 100)).ToString();
        }

        private static string QuotedValue(object value)
        {
            // Trims the text, doubles single quotes and wraps it in quotes, e.g. it's becomes
            // 'it''s'. DBNull yields '' because its text is empty, while a null value throws. With
            // no N prefix, the result is a non-Unicode literal.
            return "'" + value.ToString().Trim().Replace("'", "''") + "'";
        }
        #endregion
    }
}
