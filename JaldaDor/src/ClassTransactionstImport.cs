/*
 * Imports accounting transactions and their entries into the active database, from a file or from
 * a DataSet on the clipboard, and records a result for each row. ImportData is the entry point. It
 * stores the database and interface in fields, can ask whether pasted transactions should move to
 * the current date, loads the DataSet, and hands it to ListImportData. ListImportData maps
 * translated headers back to fixed names, then walks the header table (Tables[0]). Rows whose
 * transaction type matches a known GUID go through a matching specialised business object; other
 * rows are filled into the shared Transaction from the header row and its entry rows in Tables[1].
 * Errors raised on ActiveDatabase are copied into status columns on each header row and then
 * cleared, so each row reports only its own errors.
 */
using System.Linq;
using System.Data;


namespace JaldaDor
{

    /// <summary>
    /// Holds state shared across one import run: the database and interface passed to ImportData,
    /// the user's paste choice, and business objects reused from row to row. ImportData must run
    /// before anything that reads MyORIS_Interface or ActiveDatabase.
    /// </summary>
    public class ClassTransactionstImport
    {

        /// <summary>
        /// Set by ImportData and read by every later step, including the tools calls for
        /// translation, progress, settings and messages.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// The database the import writes into. It is also the shared error store that
        /// ListImportData reads and clears after each row.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Two comma-separated header lists, indexed by table: entry 0 names the header-table
        /// columns and entry 1 the entries-table columns. ListImportData back-translates table i
        /// with entry i, so the imported DataSet may hold at most two tables. AddEquivalenrFields
        /// appends to entry 1 in place.
        /// </summary>
        public string[] ColumnNamesForImport = {
            "OA_TransactionsID,Delay,Documental confirm,Transaction type,Transaction date,Document number,Comment",
            "OA_TransactionsID,OA_EntriesID,Account,Debit amount,Credit amount,Currency,Debit quantity,Credit quantity,Unit,Cost centre,Cost unit,Amount calculation type,Comment,Cash flow,Memorial,Rate,Debit equivalent,Credit equivalent,Rate2,Debit equivalent2,Credit equivalent2,Stock register rate,Debit stock,Credit stock,Is rate fixed,Internal turnover,Action in case disbalance,Main entry,Related OA_EntriesID,Related OA_TransactionsID,Related document number"
        };

        #region ImportObjects
        /// <summary>
        /// Shared Transaction used for every row whose type GUID matches no specialised case. Its
        /// IDFieldName also names the column that receives each imported ID, whichever object did
        /// the work.
        /// </summary>
        private OA_BusinessObject.Transaction ImportObject = new OA_BusinessObject.Transaction();
        /// <summary>
        /// The specialised objects below start as null. Each is created the first time a row of its
        /// type appears and is then reused for later rows of the same type.
        /// </summary>
        private OA_BusinessObject.AcceptOperation MyAcceptOperation;
        private OA_BusinessObject.BankTransfers MyBankTransfers;
        private OA_BusinessObject.BankTransferForeign MyBankTransferForeign;
        private OA_BusinessObject.CashOutLayOrder MyCashOutLayOrder;
        private OA_BusinessObject.CashIncomeOrder MyCashIncomeOrder;
        private OA_BusinessObject.SupplyOperation MySupplyOperation;
        private OA_BusinessObject.InventoryOperation MyInventoryOperation;
        private OA_BusinessObject.TransferOperation MyTransferOperation;
        private OA_BusinessObject.WriteOffOperation MyWriteOffOperation;
        private OA_BusinessObject.ReturnToSupplier MyReturnToSupplier;
        private OA_BusinessObject.ReturnFromCustomer MyReturnFromCustomer;
        private OA_BusinessObject.ManufacturingExecution MyManufacturingExecution;
        private VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
        /// <summary>
        /// Paste choice: "0" moves transactions to the current date, "1" keeps their dates, "2"
        /// means the user cancelled, and "" means no question was asked. ImportData resets it to ""
        /// before each run, so the "0" here only holds until then.
        /// </summary>
        private string DefaultCopyPasteButton = "0";

        #endregion

        /// <summary>
        /// Replaced on each ImportData call. After a run, its Tables[0] carries the status columns
        /// added by ListImportData, so a caller can read per-row results from it.
        /// </summary>
        public DataSet DataTableForImport;



        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Each disposed member is set to null, so this instance cannot run another import
            // afterwards.
            MyVELVETRO_Tools.Dispose();
            MyVELVETRO_Tools = null;

            MyORIS_Tools.Dispose();
            MyORIS_Tools = null;

            ImportObject.Dispose();
            ImportObject = null;

            MyImportData.Dispose();
            MyImportData = null;

        }


        /// <summary>
        /// Imports the data.
        /// </summary>
        /// <param name="pActiveDatabase">The p active database.</param>
        /// <param name="pMyORIS_Interface">The p my or is_ interface.</param>
        /// <param name="ImportType">Type of the import.</param>
        /// <param name="ImportFilePathAndName">Name of the import file path and.</param>
        /// <param name="InsertImportedRecords">if set to <c>true</c> [insert imported records].</param>
        /// <param name="DLL_Name">Name of the DLL.</param>
        /// <returns>System.Boolean.</returns>
        public bool ImportData(OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pMyORIS_Interface,
            VELVETRO.ExportTypeENUM ImportType, string ImportFilePathAndName, bool InsertImportedRecords,
            string DLL_Name, string AskQuestionFromForm = "")
        {
            // Stored in fields because AskPasteQuestion, ListImportData and the row helpers read
            // them from there.
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pMyORIS_Interface;
            // Reset so that, when no form question is asked, no date override applies: the row
            // code only moves dates when this equals "0".
            DefaultCopyPasteButton = "";

            // A non-empty form name triggers the paste question. An answer of "2" (Cancel) aborts
            // before any data is read.
            if (AskQuestionFromForm != "")
            {
                DefaultCopyPasteButton = AskPasteQuestion(ActiveDatabase, MyORIS_Interface, AskQuestionFromForm);
                if (DefaultCopyPasteButton == "2")
                    return false;

            }
            // Both flags start true, so the clipboard path, which never sets ReadFromFileOK,
            // counts as a successful read.
            var ReadFromFileOK = true;
            var ListImportOK = true;
            DataTableForImport = new DataSet();
            // The wait cursor covers both reading and row processing, and is restored after
            // ListImportData returns.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Clipboard import expects a whole DataSet stored under its type name. WinForms
            // clipboard access needs an STA thread.
            if (ImportType == VELVETRO.ExportTypeENUM.ExportTypeToClipboard)
            {
                // GetDataObject can return null when nothing usable is on the clipboard. An empty
                // DataObject then fails the check below, and the method returns false without
                // showing a message.
                var dataObj = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
                if (dataObj.GetDataPresent("System.Data.DataSet"))
                    DataTableForImport = (DataSet)dataObj.GetData("System.Data.DataSet");
                else
                    return false;

            }
            else
            {
                // File import fills DataTableForImport by ref. On failure, the reader's
                // ErrorDescription is shown below.
                ReadFromFileOK = MyImportData.ImportDataSet(MyORIS_Interface, ref DataTableForImport, ImportType, ImportFilePathAndName, true, false);
            }
            if (ReadFromFileOK)
            {
                // Rows are processed only after a successful read.
                ListImportOK = ListImportData(ActiveDatabase, DataTableForImport, InsertImportedRecords, ImportObject);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


            // Read errors are reported before list errors, and each path returns false after its
            // message. A read failure shows the file reader's description with code -1.
            if (!ReadFromFileOK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", DLL_Name);
                return false;
            }

            if (!ListImportOK)
            {
                // List errors are shown from the errors collected on the active database.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, DLL_Name, true);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Asks whether pasted transactions should be moved to the current date and remembers the
        /// answer per form, database and user. Returns "0" for Yes, "1" for No and "2" for Cancel;
        /// only Yes and No are saved.
        /// </summary>
        public string AskPasteQuestion(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface, string AskQuestionFromForm)
        {
            // Key example: form "F", database "Main" and user 5 give "Copy transactions to the
            // current date/F/Main/5". Each user therefore keeps a separate choice per form and
            // database.
            var SettingsKey = "Copy transactions to the current date/" + AskQuestionFromForm + "/" + ActiveDatabase.DatabaseName + "/" + ActiveDatabase.OA_UsersID;
            var SettingsValue = MyVELVETRO_Tools.GetSetting("CurrentSettings", SettingsKey, "0", MyORIS_Interface, true);
            var defaultbutton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
            // A saved "1" (last answer No) makes No the default button. Otherwise Yes is the
            // default, including on first use, when the setting falls back to "0".
            if (SettingsValue == "1")
                defaultbutton = System.Windows.Forms.MessageBoxDefaultButton.Button2;

            var Result = MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Paste", "Copy transactions to the current date?", "JaldaDor", "Copy transactions to the current date/" + AskQuestionFromForm, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, defaultbutton);
            // Cancel returns before saving, so the stored choice stays as it was.
            if (Result == System.Windows.Forms.DialogResult.Cancel)
                return "2";
            if (Result == System.Windows.Forms.DialogResult.Yes)
                SettingsValue = "0";
            if (Result == System.Windows.Forms.DialogResult.No)
                SettingsValue = "1";
            MyVELVETRO_Tools.SetSetting("CurrentSettings", SettingsKey, SettingsValue, MyORIS_Interface);


            return SettingsValue;
        }
        /// <summary>
        /// Returns the GUID of the given transaction type. It returns "" when the type is not found
        /// or when SecondDatatable lacks the OA_ManagerialEntrieID column. An empty result sends
        /// the row to the default path in ListImportData.
        /// </summary>
        private string GetTransactionTypeGUID(DataTable TransactionTypes, string OA_TransactionTypesID, DataTable SecondDatatable)
        {
            // A result of -1 means no row matched.
            var MyRow = MyORIS_Tools.FindInDataTable(TransactionTypes, "OA_TransactionTypesID", OA_TransactionTypesID, 0, false);
            if (MyRow != -1 && MyVELVETRO_Tools.IsColumnExists(SecondDatatable, "OA_ManagerialEntrieID"))
            {
                return TransactionTypes.Rows[MyRow]["GUID"].ToString();
            }

            return "";

        }

        /// <summary>
        /// Gets the column names for import.
        /// </summary>
        /// <param name="pActiveDatabase">OA_BusinessObject.DataBase.</param>
        /// <returns>System.String[][].</returns>
        public string[] GetColumnNamesForImport(OA_BusinessObject.DataBase pActiveDatabase)
        {
            // Callers receive the shared array itself, so they see the names appended here and by
            // any later call.
            AddEquivalenrFields(pActiveDatabase);
            return ColumnNamesForImport;
        }
        /// <summary>
        /// Adds the equivalenr fields.
        /// </summary>
        /// <param name="pActiveDatabase">OA_BusinessObject.DataBase.</param>
        private void AddEquivalenrFields(OA_BusinessObject.DataBase pActiveDatabase)
        {
            // Index 0 of the split list pairs with Rate and the first pair of equivalents; index 1
            // pairs with Rate2 and the second pair.
            var Currencies = pActiveDatabase.RegisterCurrencies.Split(',');
            // Appends six names to the stored string rather than rebuilding it, so the added names
            // accumulate across calls.
            ColumnNamesForImport[1] += "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Rate", MyORIS_Interface, Currencies, 0)
                + "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Rate2", MyORIS_Interface, Currencies, 1)
                + "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Debit equivalent", MyORIS_Interface, Currencies, 0)
                + "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Credit equivalent", MyORIS_Interface, Currencies, 0)
                + "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Debit equivalent2", MyORIS_Interface, Currencies, 1)
                + "," + MyVELVETRO_Tools.ChangeEquivalentColumndName("Credit equivalent2", MyORIS_Interface, Currencies, 1);

        }

        /// <summary>
        /// Processes a loaded DataSet: header rows come from Tables[0] and entry rows from
        /// Tables[1], linked by OA_TransactionsID. Each header row gets status columns set from its
        /// outcome. Returns false only when the column check fails; per-row failures go to the
        /// status columns, not the return value.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.Transaction ImportObject)
        {
            // Builds the six display headers of the currency columns as translated label, a space,
            // then the register currency. For example, if TranslateString returns "Rate" unchanged
            // and RegisterCurrency is "EUR", the first name is "Rate EUR".
            var TranslatableColumns = MyVELVETRO_Tools.TranslateString("Rate", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency + "," +
            MyVELVETRO_Tools.TranslateString("Rate", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency2 + "," +
            MyVELVETRO_Tools.TranslateString("Debit equivalent", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency + "," +
            MyVELVETRO_Tools.TranslateString("Credit equivalent", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency + "," +
            MyVELVETRO_Tools.TranslateString("Debit equivalent", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency2 + "," +
            MyVELVETRO_Tools.TranslateString("Credit equivalent", MyORIS_Interface, "JaldaDor") + " " + pActiveDatabase.RegisterCurrency2;

            // Internal names in the same order as the six display headers. The two arrays are
            // matched by index, so their order must stay aligned.
            var TranslatedClumns = "Rate,Rate2,Debit equivalent,Credit equivalent,Debit equivalent2,Credit equivalent2";
            string[] _ST = TranslatableColumns.Split(',');
            string[] _TR = TranslatedClumns.Split(',');

            // Headers of table i are translated back using ColumnNamesForImport[i]. A third table
            // would index past that array's two entries.
            for (var i = 0; i < ImportedDataSet.Tables.Count; i++)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[i], MyORIS_Interface, GetType().Namespace, ImportedDataSet.Tables[i]);
            }
            // Renames currency-specific headers in the entries table back to fixed names, so later
            // code can read Rate, Rate2 and the equivalents under one name each.
            for (var i = 0; i < _ST.Length; i++)
            {

                // The Count check comes first, so a DataSet with only a header table is never
                // indexed at Tables[1].
                if (ImportedDataSet.Tables.Count > 1 && MyORIS_Tools.CheckColumnExistanceInDataTable(ImportedDataSet.Tables[1], _ST[i]))
                {
                    try
                    {
                        // A rename that throws, for example because a column with the target name
                        // already exists, is ignored, and the column keeps its display name.
                        ImportedDataSet.Tables[1].Columns[_ST[i]].ColumnName = _TR[i];
                    }
                    catch
                    {

                    }
                }
            }



            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
                return false;

            // An empty header table ends the import as a success before status columns are added
            // or progress starts.
            var ImportedResultsDataTableRowsCount = ImportedDataSet.Tables[0].Rows.Count;
            if (ImportedResultsDataTableRowsCount == 0)
                return true;


            // Stays true for the whole loop; row outcomes are reported through the status columns
            // instead.
            var result = true;
            var i1 = 0;

            // Status columns filled per row: a success flag, comma-joined error numbers,
            // "|"-joined error comments, and the resource DLL used to translate them.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            // Progress counts header rows. Progress receives 0 for the first row and n-1 for the
            // last.
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");



            // Transaction types are read once, on the database's current connections and
            // transactions, and reused for every row's GUID lookup.
            var dtTransactionTypes = new System.Data.DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionTypesID],[GUID] FROM [OA_TransactionTypes]", dtTransactionTypes, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(i1);
                i1++;

                // Set to false first, so any path that does not reach a success branch leaves the
                // row marked as failed.
                row["OA_ImportSucceeded"] = false;
                var TransactionTypeGUID = "";
                // Any exception here leaves the GUID empty, and the row takes the default path.
                // Examples are a missing OA_TransactionTypesID column or a DataSet without
                // Tables[1].
                try
                {
                    TransactionTypeGUID = GetTransactionTypeGUID(dtTransactionTypes, row["OA_TransactionTypesID"].ToString(), ImportedDataSet.Tables[1]);
                }
                catch { }


                // Each listed GUID selects its own business object; any other value, including "",
                // falls to default. The specialised cases share one pattern: create the object on
                // first use, call Duplicate with the row's OA_TransactionsID and a flag, then
                // CreateTransactionEntries and Update. The && stops at the first failing call, so
                // Update never runs after a failed entry creation.
                switch (TransactionTypeGUID)
                {
                    case "1C4345B5-D0C3-448C-BF64-CA76E5E124EE": { //BankTransfers
                            if (MyBankTransfers == null)
                                MyBankTransfers = new OA_BusinessObject.BankTransfers();
                            // The flag is true only when the user answered Yes. With no question
                            // asked (""), or with No, it is false.
                            MyBankTransfers.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyBankTransfers.CreateTransactionEntries() && MyBankTransfers.Update())
                            {
                                // The new ID goes into the column named by the shared
                                // ImportObject's IDFieldName, not by this object's own field name.
                                row[ImportObject.IDFieldName] = MyBankTransfers.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6": //BankTransferForeign
                        {
                            if (MyBankTransferForeign == null)
                                MyBankTransferForeign = new OA_BusinessObject.BankTransferForeign();
                            MyBankTransferForeign.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyBankTransferForeign.CreateTransactionEntries() && MyBankTransferForeign.Update())
                            {
                                row[ImportObject.IDFieldName] = MyBankTransferForeign.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "FB8EB091-B40A-459E-986B-336C4EEC0E48": //CashOutLayOrder
                        {
                            if (MyCashOutLayOrder == null)
                                MyCashOutLayOrder = new OA_BusinessObject.CashOutLayOrder();
                            MyCashOutLayOrder.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyCashOutLayOrder.CreateTransactionEntries() && MyCashOutLayOrder.Update())
                            {
                                row[ImportObject.IDFieldName] = MyCashOutLayOrder.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD": //CashIncomeOrder
                        {
                            if (MyCashIncomeOrder == null)
                                MyCashIncomeOrder = new OA_BusinessObject.CashIncomeOrder();
                            MyCashIncomeOrder.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyCashIncomeOrder.CreateTransactionEntries() && MyCashIncomeOrder.Update())
                            {
                                row[ImportObject.IDFieldName] = MyCashIncomeOrder.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6": //SupplyOperation
                        {

                            if (MySupplyOperation == null)
                                MySupplyOperation = new OA_BusinessObject.SupplyOperation();
                            MySupplyOperation.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MySupplyOperation.CreateTransactionEntries() && MySupplyOperation.Update())
                            {
                                row[ImportObject.IDFieldName] = MySupplyOperation.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "0E534767-98E6-452E-A872-406F2114FE0A": //InventoryOperation
                        {

                            if (MyInventoryOperation == null)
                                MyInventoryOperation = new OA_BusinessObject.InventoryOperation();
                            MyInventoryOperation.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyInventoryOperation.CreateTransactionEntries() && MyInventoryOperation.Update())
                            {
                                row[ImportObject.IDFieldName] = MyInventoryOperation.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9": //TransferOperation
                        {

                            if (MyTransferOperation == null)
                                MyTransferOperation = new OA_BusinessObject.TransferOperation();
                            MyTransferOperation.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyTransferOperation.CreateTransactionEntries() && MyTransferOperation.Update())
                            {
                                row[ImportObject.IDFieldName] = MyTransferOperation.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "DBE6D069-453E-4DB5-A010-D528DD66227D": //AcceptOperation
                        {

                            if (MyAcceptOperation == null)
                                MyAcceptOperation = new OA_BusinessObject.AcceptOperation();
                            MyAcceptOperation.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyAcceptOperation.CreateTransactionEntries() && MyAcceptOperation.Update())
                            {
                                row[ImportObject.IDFieldName] = MyAcceptOperation.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "D8EBEA85-FF7A-4459-8293-6F280D17A818": //WriteOffOperation
                        {

                            if (MyWriteOffOperation == null)
                                MyWriteOffOperation = new OA_BusinessObject.WriteOffOperation();
                            MyWriteOffOperation.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyWriteOffOperation.CreateTransactionEntries() && MyWriteOffOperation.Update())
                            {
                                row[ImportObject.IDFieldName] = MyWriteOffOperation.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": //ReturnToSupplier
                        {

                            if (MyReturnToSupplier == null)
                                MyReturnToSupplier = new OA_BusinessObject.ReturnToSupplier();
                            MyReturnToSupplier.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyReturnToSupplier.CreateTransactionEntries() && MyReturnToSupplier.Update())
                            {
                                row[ImportObject.IDFieldName] = MyReturnToSupplier.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "D535E216-9A2E-4049-AF77-70B03859F948": //ReturnFromCustomer
                        {

                            if (MyReturnFromCustomer == null)
                                MyReturnFromCustomer = new OA_BusinessObject.ReturnFromCustomer();
                            MyReturnFromCustomer.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), DefaultCopyPasteButton == "0");
                            if (MyReturnFromCustomer.CreateTransactionEntries() && MyReturnFromCustomer.Update())
                            {
                                row[ImportObject.IDFieldName] = MyReturnFromCustomer.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    case "B5D522B1-79EE-432C-BAB3-FA42A677128E": //ManufacturingExecution
                        {

                            if (MyManufacturingExecution == null)
                                MyManufacturingExecution = new OA_BusinessObject.ManufacturingExecution();
                            // This case differs: Duplicate takes 0 as its third argument. The date
                            // move is applied afterwards, by setting Date to the current time when
                            // DefaultCopyPasteButton is "0".
                            MyManufacturingExecution.Duplicate(ActiveDatabase, MyORIS_Tools.GetIntValue(row["OA_TransactionsID"].ToString()), 0);
                            if (DefaultCopyPasteButton == "0")
                                MyManufacturingExecution.Date = System.DateTime.Now;

                            // The order is reversed from the other cases. The record is saved with
                            // Update(false) first, then CreateTransaction runs with its
                            // OA_ManufacturingExecutionOrderID. A failed save skips
                            // CreateTransaction.
                            if (MyManufacturingExecution.Update(false) && MyManufacturingExecution.CreateTransaction(MyManufacturingExecution.OA_ManufacturingExecutionOrderID, ActiveDatabase))
                            {
                                row[ImportObject.IDFieldName] = MyManufacturingExecution.ID;
                                row["OA_ImportSucceeded"] = true;
                            }
                            break;
                        }
                    // Generic path: DetectCodeAndParent prepares ImportObject as a new or existing
                    // record, fillPropertiesFromImportRow copies header and entry values into it,
                    // and Update saves it. Each step runs only if the previous one returned true.
                    default:
                        if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                            && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords)
                            && ImportObject.Update(true, true))
                        {
                            row[ImportObject.IDFieldName] = ImportObject.ID;
                            row["OA_ImportSucceeded"] = true;
                        }

                        break;
                }
                // Errors raised while handling this row are moved into its status columns and then
                // cleared, so they are not attributed to the next row.
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    var ErrorI = 0;
                    if (ErrorI > -1)
                    {
                        foreach (DataRow ErorrRow in ActiveDatabase.ErrorDataTable.Rows)
                        {
                            // Error numbers join with commas: errors 51328 then 0 give "51328,0".
                            // A DBNull cell reads as "", so the first value gets no leading
                            // separator.
                            row["OA_ImportErrorCode"] = row["OA_ImportErrorCode"] + ((row["OA_ImportErrorCode"].ToString() == "") ? "" : ",") + ErorrRow["ErrorNumber"];
                            // Comments join with "|", and each gets a trailing ", ": comments A
                            // then B give "A, |B, ".
                            row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] + ((row["OA_ImportErrorDescriprion"].ToString() == "") ? "" : "|") + ErorrRow["Comment"] + ", ";
                        }
                        // Records the resource DLL of error index 0 for the whole row.
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorI);
                        // Clearing the error table here keeps ErrorsCount scoped to one row.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }

                }
            }
            // Progress is closed after all rows, whether or not some of them failed.
            MyORIS_Interface.ProgressFinish();

            return result;
        }

        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            return true;
        }
        /// <summary>
        /// Prepares ImportObject for one row. In insert mode it creates a new record via AddNew;
        /// otherwise it loads the record whose ID is in the row's IDFieldName column. A false from
        /// either call stops the row before any property is copied.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.Transaction ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase, true))
                    return false;
            }
            else
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            return true;
        }
        /// <summary>
        /// Copies header values, and the row's entry rows, into ImportObject's properties and
        /// EntriesListView. Returns false when the ID is empty, when a row without entries is
        /// imported with IsImport true, or when any error or warning is on ActiveDatabase at the
        /// end.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.Transaction ImportObject, bool IsImport = true)
        {
            // The ID column must be filled even in insert mode. The message gives a 1-based row
            // number, so the third row reports [3].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] " + "<T>Field value required!</T>" + " " + "<T>Row number</T>" + " [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Each header field is copied only when its column exists in Tables[0], so a file may
            // omit any of them.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Documental confirm"))
                ImportObject.TransactionDocumentalConfirm = (MyORIS_Tools.GetBooleanValue(row["Documental confirm"].ToString()));

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Transaction date"))
            {
                System.DateTime NewDate;
                // DateTime.TryParse uses the current culture. A failure adds warning 51328 and
                // leaves the date unchanged, but that warning still makes this method return false
                // at the end.
                if (System.DateTime.TryParse(row["Transaction date"].ToString(), out NewDate))
                    ImportObject.TransactionDate = NewDate;
                else
                    ActiveDatabase.ErrorAdd(51328, "", "[" + row["Transaction date"].ToString() + "]. Check short date format in controll panell! MM/dd/yyyy <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "] ", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);

            }
            // Runs after the parse, so with the Yes answer the date becomes now even when the file
            // held a valid date. A parse warning raised above is still kept.
            if (DefaultCopyPasteButton == "0")
                ImportObject.TransactionDate = System.DateTime.Now;


            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Delay"))
            {
                bool NewValue;
                // bool.TryParse accepts only true/false text, in any case. Blank gives false
                // silently; other text, such as "1", gives false plus a warning that fails the
                // row.
                if (bool.TryParse(row["Delay"].ToString(), out NewValue))
                    ImportObject.TransactionDelay = NewValue;
                else
                    if (string.IsNullOrWhiteSpace(row["Delay"].ToString()))
                    ImportObject.TransactionDelay = false;
                else
                {
                    ImportObject.TransactionDelay = false;
                    ActiveDatabase.ErrorAdd(0, "", "Delay" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }



            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.TransactionComment = (MyORIS_Tools.GetStringValue(row["Comment"].ToString()));

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
                ImportObject.TransactionDocumentNumber = (MyORIS_Tools.GetStringValue(row["Document number"].ToString()));

            // ImportObject is shared across rows, so the previous row's entries are removed before
            // this row's entries are added.
            ImportObject.EntriesListView.Rows.Clear();
            var EntriesDataSet = new DataTable();

            // Entry rows are matched on OA_TransactionsID, compared as a quoted string. The Length
            // check guards CopyToDataTable, which throws when it receives no rows.
            if (ImportedDataSet.Tables.Count > 1)
                if (ImportedDataSet.Tables[1].Select("OA_TransactionsID='" + row["OA_TransactionsID"] + "'").Length > 0)
                    EntriesDataSet = ImportedDataSet.Tables[1].Select("OA_TransactionsID='" + row["OA_TransactionsID"] + "'").CopyToDataTable();

            // With IsImport false, a header with no entries continues with an empty entry list
            // instead of failing.
            if (EntriesDataSet.Rows.Count == 0)
            {
                if (IsImport)
                {
                    ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"] + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    // The new error is copied straight into the row and then cleared, so the
                    // per-row error loop in ListImportData finds none and does not append it
                    // again.
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                    return false;

                }
            }
            EntriesDataSet.AcceptChanges();

            for (var i = 0; i < EntriesDataSet.Rows.Count; i++)
            {
                var newrow = ImportObject.EntriesListView.NewRow();
                ImportObject.EntriesListView.Rows.Add(newrow);
                var newKey = ImportObject.EntriesListView.Rows.Count;

                // Each entry column is copied only when present in the entries table. Absent
                // columns keep whatever value the new view row starts with.
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Main entry"))
                    newrow["Main entry"] = EntriesDataSet.Rows[i]["Main entry"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Account"))
                    newrow["Account"] = EntriesDataSet.Rows[i]["Account"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Cost centre"))
                    newrow["Cost centre"] = EntriesDataSet.Rows[i]["Cost centre"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Currency"))
                    newrow["Currency"] = EntriesDataSet.Rows[i]["Currency"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit amount"))
                    newrow["Debit amount"] = EntriesDataSet.Rows[i]["Debit amount"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit amount"))
                    newrow["Credit amount"] = EntriesDataSet.Rows[i]["Credit amount"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Is rate fixed"))
                    newrow["Is rate fixed"] = EntriesDataSet.Rows[i]["Is rate fixed"];
                // Rates and both pairs of equivalents are copied only for entries whose Is rate
                // fixed is true; otherwise they stay unset in the view row.
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Is rate fixed") && MyORIS_Tools.GetBooleanValue(EntriesDataSet.Rows[i]["Is rate fixed"].ToString()))
                {
                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Rate"))
                        newrow["Rate"] = EntriesDataSet.Rows[i]["Rate"];
                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit equivalent"))
                        newrow["Debit equivalent"] = EntriesDataSet.Rows[i]["Debit equivalent"];
                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit equivalent"))
                        newrow["Credit equivalent"] = EntriesDataSet.Rows[i]["Credit equivalent"];

                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Rate2"))
                        newrow["Rate2"] = EntriesDataSet.Rows[i]["Rate2"];
                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit equivalent2"))
                        newrow["Debit equivalent2"] = EntriesDataSet.Rows[i]["Debit equivalent2"];
                    if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit equivalent2"))
                        newrow["Credit equivalent2"] = EntriesDataSet.Rows[i]["Credit equivalent2"];

                }


                // Both quantity columns must exist. If either quantity is nonzero (for example
                // Debit 0 and Credit 5), Is rate fixed is forced to false, overriding the value
                // copied above, and unit, calculation type and quantities are copied.
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit quantity") && MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit quantity"))
                {
                    if (MyORIS_Tools.GetDoubleValue(EntriesDataSet.Rows[i]["Debit quantity"].ToString(), 8) != 0 || MyORIS_Tools.GetDoubleValue(EntriesDataSet.Rows[i]["Credit quantity"].ToString(), 8) != 0)
                    {
                        newrow["Is rate fixed"] = false;
                        if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Amount calculation type"))
                            newrow["Amount calculation type"] = EntriesDataSet.Rows[i]["Amount calculation type"];
                        if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Unit"))
                            newrow["Unit"] = EntriesDataSet.Rows[i]["Unit"];
                        if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit quantity"))
                            newrow["Debit quantity"] = EntriesDataSet.Rows[i]["Debit quantity"];
                        if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit quantity"))
                            newrow["Credit quantity"] = EntriesDataSet.Rows[i]["Credit quantity"];

                        // The two unit IDs are read from newrow itself, not from the imported row.
                        // The stock rate and stock amounts are copied only when these units
                        // differ, and each only when its imported value is nonzero.
                        if (MyORIS_Tools.GetIntValue(newrow["OA_StockUnitsID"].ToString()) != MyORIS_Tools.GetIntValue(newrow["OA_StockUnitsIDRegisterUnit"].ToString()))
                        {
                            if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Stock register rate") && MyORIS_Tools.GetDoubleValue(EntriesDataSet.Rows[i]["Stock register rate"].ToString(), 8) != 0)
                                newrow["Stock register rate"] = EntriesDataSet.Rows[i]["Stock register rate"];
                            if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Debit stock") && MyORIS_Tools.GetDoubleValue(EntriesDataSet.Rows[i]["Debit stock"].ToString(), 8) != 0)
                                newrow["Debit stock"] = EntriesDataSet.Rows[i]["Debit stock"];
                            if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Credit stock") && MyORIS_Tools.GetDoubleValue(EntriesDataSet.Rows[i]["Credit stock"].ToString(), 8) != 0)
                                newrow["Credit stock"] = EntriesDataSet.Rows[i]["Credit stock"];
                        }
                    }
                }

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Cost unit"))
                    newrow["Cost unit"] = EntriesDataSet.Rows[i]["Cost unit"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Comment"))
                    newrow["Comment"] = EntriesDataSet.Rows[i]["Comment"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Cash flow"))
                    newrow["Cash flow"] = EntriesDataSet.Rows[i]["Cash flow"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Memorial"))
                    newrow["Memorial"] = EntriesDataSet.Rows[i]["Memorial"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Internal turnover"))
                    newrow["Internal turnover"] = EntriesDataSet.Rows[i]["Internal turnover"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Action in case disbalance"))
                    newrow["Action in case disbalance"] = EntriesDataSet.Rows[i]["Action in case disbalance"];

                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Related document number"))
                    newrow["Related document number"] = EntriesDataSet.Rows[i]["Related document number"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Related OA_EntriesID"))
                    newrow["Related OA_EntriesID"] = EntriesDataSet.Rows[i]["Related OA_EntriesID"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Related OA_TransactionsID"))
                    newrow["Related OA_TransactionsID"] = EntriesDataSet.Rows[i]["Related OA_TransactionsID"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "Related sequence number"))
                    newrow["Related sequence number"] = EntriesDataSet.Rows[i]["Related sequence number"];
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "OA_ManagerialEntriesIDCommitment"))
                    newrow["OA_ManagerialEntriesIDCommitment"] = EntriesDataSet.Rows[i]["OA_ManagerialEntriesIDCommitment"];



                // Entry IDs are kept only when IsImport is false, and only for the first entry
                // with a given ID. Each entry is compared with all earlier ones, so IDs 7, 7, 9
                // give 7, blank, 9.
                if (MyVELVETRO_Tools.IsColumnExists(EntriesDataSet, "OA_EntriesID") && (!IsImport))
                {
                    string temp = EntriesDataSet.Rows[i]["OA_EntriesID"].ToString();
                    for (int j = 0; j < i; j++)
                    {
                        if (temp == EntriesDataSet.Rows[j]["OA_EntriesID"].ToString())
                        {
                            temp = "";
                            break;

                        }
                    }
                    if (temp != "")
                        newrow["OA_EntriesID"] = EntriesDataSet.Rows[i]["OA_EntriesID"];

                }


            }
            // Commits the new view rows, so they are no longer marked as added.
            ImportObject.EntriesListView.AcceptChanges();

            // Any error or warning on ActiveDatabase fails the row, including the date and Delay
            // warnings above. ListImportData's error loop then copies them into the row.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;
            return true;
        }



    }
}
