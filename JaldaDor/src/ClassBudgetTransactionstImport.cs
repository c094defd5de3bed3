/*
 * Imports budget transactions, each a header row with its entry lines, from a file or from a
 * DataSet on the clipboard, and saves them to the database. ImportData stores the database and
 * interface in fields and loads the DataSet. ListImportData then translates the column names,
 * checks the ID columns and walks the header rows. For each row, DetectCodeAndParent creates or
 * loads the transaction, fillPropertiesFromImportRow copies the header fields and the matching
 * entry rows, and Update saves it. Errors logged on the database's error list are copied into
 * result columns of that row and cleared before the next row is processed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.OleDb;

namespace JaldaDor
{
    //=====================================================================================================================   
    public class ClassBudgetTransactionstImport
    {
        /// <summary>
        /// Set on each ImportData call. The helper methods read these fields, so they must not run
        /// before ImportData has set them.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Entry 0 lists the header table columns and entry 1 the entry lines. Tables are matched
        /// by index, and CheckImportDataSetColumns checks only the tables the DataSet holds.
        /// </summary>
        public string[] ColumnNamesForImport = new string[] { "OA_TransactionsID,Delay,Budget transaction type,Transaction date,Document date,Document number,Budget,Cost centre,Comment,Agreement document number",
            "OA_TransactionsID,OA_ManagerialEntriesID,Approved budget document number,Code,Commitment cost unit code,Amount"}; // The 1th letter must be in UPPER CASE!!!
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Holds the loaded DataSet. After an import its first table also carries the result
        /// columns added in ListImportData, so the caller can read each row's outcome here.
        /// </summary>
        public DataSet DataTableForImport;
        /// <summary>
        /// One BudgetTransaction is reused for every row. AddNew or Get resets it before the row's
        /// values are applied.
        /// </summary>
        OA_BusinessObject.BudgetTransaction ImportObject = new OA_BusinessObject.BudgetTransaction();
        VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
        string DefaultCopyPasteButton = "0";
        // METHODS ======================================================================================================
        public void Dispose()
        {
            // Each helper is disposed and then set to null, so the instance cannot run another
            // import after Dispose.
            MyVELVETRO_Tools.Dispose();
            MyVELVETRO_Tools = null;
            MyORIS_Tools.Dispose();
            MyORIS_Tools = null;
            ImportObject.Dispose();
            ImportObject = null;
            MyImportData.Dispose();
            MyImportData = null;
        }
        //-------------------------------------------------------------------------------------------------------------
        public bool ImportData(OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pMyORIS_Interface, VELVETRO.ExportTypeENUM ImportType, string ImportFilePathAndName, bool InsertImportedRecords, string DLL_Name, string AskQuestionFromForm = "")
        {
            // Both fields are assigned first because every helper method called below reads them.
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pMyORIS_Interface;
            bool ImportPartResult = true; bool ListImportPartResult = true;
            DataTableForImport = new DataSet();
            // The cursor is reset to the default further down, but the early clipboard return
            // skips that reset.
            Cursor.Current = Cursors.WaitCursor; // Keiciasi pelytes rodykles piktograma ta, kuri nustaciau zemiau
            if (ImportType == VELVETRO.ExportTypeENUM.ExportTypeToClipboard)
            {
                System.Windows.Forms.IDataObject importedClipboardInfo = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();//=============
                // The clipboard is accepted only when it holds a DataSet; plain text or copied
                // grid cells make the method return false without any message.
                if (importedClipboardInfo.GetDataPresent("System.Data.DataSet"))
                {
                    DataTableForImport = (DataSet)importedClipboardInfo.GetData("System.Data.DataSet");
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // On a read failure the error text stays in MyImportData.ErrorDescription and is
                // shown below.
                ImportPartResult = MyImportData.ImportDataSet(MyORIS_Interface, ref DataTableForImport, ImportType, ImportFilePathAndName, true, false);
            }
            // Rows are processed only after the DataSet was read. Otherwise ListImportPartResult
            // keeps its initial true and the read error is reported instead.
            if (ImportPartResult == true)
            {
                ListImportPartResult = ListImportData(ActiveDatabase, DataTableForImport, InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default; // Grazinu pelytes rodykles piktograma
            // File read errors come from MyImportData and row errors from the database error
            // table, so each has its own message call.
            if (ImportPartResult == false) // YRA KLAIDA, TAI PARODOM IŠPĖJIMĄ
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", DLL_Name);
                return false;
            }
            if (ListImportPartResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, DLL_Name, true);
                return false;
            }
            return true;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, // ID turi būti numeryje 0!!! (kaip columns Names)
                                                bool InsertImportedRecords, OA_BusinessObject.BudgetTransaction ImportObject)
        {
            // Column headers are translated back to the names in ColumnNamesForImport before any
            // lookup by name. A third table would index past the array.
            for (int i = 0; i < ImportedDataSet.Tables.Count; i++)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[i], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[i]);
            }
            //---Tikrinu ar yra visos kolonos, kurios būtinos importuojamoje lenteleje
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                // The 51003 error stays on the database error list, and ImportData shows it
                // through ShowErrorMessage.
                return false;
            }
            //---
            int ImportTablesRowsCount = ImportedDataSet.Tables[0].Rows.Count; if (ImportTablesRowsCount == 0) { return true; }
            // Failures of single rows are recorded in the result columns added below, not in this
            // value.
            bool Result = true;
            //---Add columns for Results
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            // The result columns are appended to the header table; DataTable.Add throws if the
            // file already contains a column with one of these names.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            // The progress total is the number of header rows; entry rows are not counted.
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            int r = 0;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                //---
                MyORIS_Interface.Progress(r);
                r++;
                //---Kad žinočiau apie šios eilutes apdorojimo statusą įrašau true; rezultato apdoroojimo kodą ir aprašymą
                row["OA_ImportSucceeded"] = false;
                //---Paimu duomenis iš importuojamo DataSet ir įrašau į duomenų bazę
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject, MyORIS_Tools.GetIntValue(row["Budget transaction type"].ToString())) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // Writes the database ID back, so newly inserted rows carry the key they were
                    // given.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                //---Jei netinkamų užrašymo exceptions === JEIGU DB klaidų, tai išimu klaidos kodą ir papildomą comentarą, kurie turėtų atsirasti DB klaidų lenteleje
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    int z = 0;
                    if (z > -1)
                    {
                        // Codes are joined with commas and descriptions with "|". For example,
                        // errors 0 and 51195 give "0,51195".
                        foreach (DataRow ErrorRow in ActiveDatabase.ErrorDataTable.Rows)
                        {
                            row["OA_ImportErrorCode"] = row["OA_ImportErrorCode"] + (row["OA_ImportErrorCode"].ToString() == "" ? "" : ",") + ErrorRow["ErrorNumber"].ToString();
                            row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] + (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "|") + ErrorRow["Comment"].ToString() + ", ";
                        }
                        // The translation resource is taken from error index 0, the first error
                        // logged for this row.
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(z);
                        // Clearing is needed because fillPropertiesFromImportRow fails whenever
                        // any error is logged. Errors left over from this row would otherwise
                        // block every row after it.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }
            MyORIS_Interface.ProgressFinish();
            return Result;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            // Every table present must have the ID column, because it links the header rows to the
            // entry rows. If the column is missing from table 1 only, the import still stops with
            // 51003.
            for (int i = 0; i < ImportedResultsDataSet.Tables.Count; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataSet.Tables[i], ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.BudgetTransaction ImportObject, int BudgetTransactionType)
        {
            // In insert mode, the transaction type read from the "Budget transaction type" column
            // is passed to AddNew. In update mode the existing record is loaded by the row's ID.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase, BudgetTransactionType))
                {
                    return false;
                }
            }
            else
            {
                // The ID text is converted by GetIntValue. If Get fails, the row is skipped and
                // nothing is filled.
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }

            return true;

        }
        //-------------------------------------------------------------------------------------------------------------
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.BudgetTransaction ImportObject, bool IsImport = true)
        {
            // A blank ID is rejected, since it links entry rows to the header.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The row number is 1-based; an empty ID in the third header row is reported as
                // [3].
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            DateTime DateResult;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Transaction date"))
            {
                // A date that cannot be parsed logs an error but filling continues, so every bad
                // field in the row is reported. The error check at the end then blocks Update.
                if (DateTime.TryParse(row["Transaction date"].ToString(), out DateResult))
                {
                    ImportObject.TransactionDate = DateResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Transaction date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            bool BoolResult;
            // Accepts only true/false text. Blank counts as false with no error; any other text
            // sets false and logs a fatal error, so the row is not saved.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Delay"))
            {
                // Boolean.TryParse accepts "True" or "false" in any letter case, with surrounding
                // spaces. Text such as "1" or "yes" falls through to the error branch.
                if (Boolean.TryParse(row["Delay"].ToString(), out BoolResult))
                {
                    ImportObject.TransactionDelay = BoolResult;
                }
                else if (string.IsNullOrWhiteSpace(row["Delay"].ToString()))
                {
                    ImportObject.TransactionDelay = false;
                }
                else
                {
                    ImportObject.TransactionDelay = false;
                    ActiveDatabase.ErrorAdd(0, "", "Delay<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            // Same pattern as Transaction date: a value that cannot be parsed is logged and the
            // date is left as it was.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                if (DateTime.TryParse(row["Document date"].ToString(), out DateResult))
                {
                    ImportObject.DocumentDate = DateResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            // Each text field is set only when its column exists. An absent column leaves the
            // value that AddNew or Get put on the object.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.Comment = MyORIS_Tools.GetStringValue(row["Comment"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
                ImportObject.TransactionDocumentNumber = MyORIS_Tools.GetStringValue(row["Document number"].ToString());

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Agreement document number"))
                ImportObject.AgreementDocumentNumber = MyORIS_Tools.GetStringValue(row["Agreement document number"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Budget"))
                ImportObject.Budget = MyORIS_Tools.GetStringValue(row["Budget"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
                ImportObject.CostCentreName = MyORIS_Tools.GetStringValue(row["Cost centre"].ToString());

            //---Entries
            ImportObject.EntriesView.Rows.Clear();
            // Stays empty when the file has no entry table or no entries for this ID.
            DataTable EntryDataTable = new DataTable();
            // Single quotes are doubled so that the ID stays a valid string literal in the Select
            // filter.
            string EntryFilter = "OA_TransactionsID='" + row["OA_TransactionsID"].ToString().Replace("'", "''") + "'";
            // The Tables.Count check lets a file that holds only the header table reach the
            // no-entries branch without indexing a missing table.
            if (ImportedDataSet.Tables.Count > 1 && ImportedDataSet.Tables[1].Select(EntryFilter).Length > 0)
            {
                // CopyToDataTable throws on no rows, hence the Length check before it.
                EntryDataTable = ImportedDataSet.Tables[1].Select(EntryFilter).CopyToDataTable();
            }
            if (EntryDataTable.Rows.Count == 0)
            {
                // IsImport receives InsertImportedRecords. In update mode a header without entries
                // therefore goes on with an empty EntriesView.
                if (IsImport)
                {
                    // A missing entry list is logged, copied into the row and cleared at once, and
                    // the row fails.
                    ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    // ErrorsCount() - 1 is the error just added, so its code and text become the
                    // row's result directly.
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                    // The whole error list is cleared, including any date or Delay errors logged
                    // above. ListImportData then finds no errors, so the 51195 code written here
                    // stays as the row's result.
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                    return false;
                }
            }
            // Marks the copied entry rows as unchanged.
            EntryDataTable.AcceptChanges();

            for (int c = 0; c < EntryDataTable.Rows.Count; c++)
            {
                // Approved budget document number and OA_ManagerialEntriesID are listed as columns
                // but are not copied to the entry lines.
                DataRow Newrow = ImportObject.EntriesView.NewRow();
                // The row is added before its cells are set, so the columns of EntriesView decide
                // which names are valid.
                ImportObject.EntriesView.Rows.Add(Newrow);

                // A column that is missing from the file leaves that cell at the default of
                // EntriesView.
                if (MyVELVETRO_Tools.IsColumnExists(EntryDataTable, "Code"))
                {
                    Newrow["Code"] = EntryDataTable.Rows[c]["Code"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(EntryDataTable, "Commitment cost unit code"))
                {
                    Newrow["Commitment cost unit code"] = EntryDataTable.Rows[c]["Commitment cost unit code"];
                }
                if (MyVELVETRO_Tools.IsColumnExists(EntryDataTable, "Amount"))
                    Newrow["Amount"] = EntryDataTable.Rows[c]["Amount"];
                
            }
            // Accepts the rebuilt entries as unchanged. What Update does with them is left to the
            // BudgetTransaction class.
            ImportObject.EntriesView.AcceptChanges();
            // Any error still logged, such as a bad date or Delay value, stops Update for this
            // row.
            if (ActiveDatabase.ErrorsCount() > 0) { return false; }

            // Returns true only when nothing was logged while the row was filled.
            return true;
        }
    }
}
