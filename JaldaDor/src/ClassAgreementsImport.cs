/*
 * Imports agreement headers and their item rows from the clipboard or a file into the database,
 * one header row at a time. ImportData loads a DataSet. ListImportData then maps its column names
 * and checks that every table has the ID column. For each header row it calls DetectCodeAndParent
 * to create or load the shared Agreement object, fills it through fillPropertiesFromImportRow with
 * header fields and matching item rows, and then saves it. Errors go to the database error list
 * and are copied into result columns on the header row, then cleared so one row's errors do not
 * carry into the next.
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
    public class ClassAgreementsImport
    {
        /// <summary>
        /// Set by ImportData on each call. The private methods read these fields rather than their
        /// own parameters, so they depend on ImportData having run first.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Entry 0 names the header table columns and entry 1 the item table columns, matched to
        /// DataSet tables by index. CheckImportDataSetColumns checks only the tables the DataSet
        /// holds, so the item table may be missing.
        /// </summary>
        public string[] ColumnNamesForImport = new string[] { "OA_AgreementsID,Date,Number,Code,Status,Comment,Name of purchase object,Additional information,Purchase type,Term of validity from,Term of validity to", "OA_AgreementsID,OA_ManagerialEntriesID,Item code,Purchase plan,Cost centre,CPV group code,CPV code,Quantity,Unit,Price,Amount,Budget,Comment,Approved budget cost unit code" }; // The 1th letter must be in UPPER CASE!!!
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Public so the caller can read results after ImportData. Table 0 gains the result columns
        /// and, for saved rows, the agreement's ID after Update.
        /// </summary>
        public DataSet DataTableForImport;
        /// <summary>
        /// One Agreement object is reused for every header row. DetectCodeAndParent resets it with
        /// AddNew or reloads it with Get before each row's fields are written, and its ItemsView is
        /// cleared for each row.
        /// </summary>
        OA_BusinessObject.Agreement ImportObject = new OA_BusinessObject.Agreement();
        /// <summary>
        /// Loads the DataSet from a file in ImportData; its ErrorDescription is the text shown when
        /// that load fails.
        /// </summary>
        VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
        string DefaultCopyPasteButton = "0";
        // METHODS ======================================================================================================
        public void Dispose()
        {
            // Releases the helper objects and the shared Agreement and sets each field to null, so
            // the instance cannot be used for another import after this call.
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
            ActiveDatabase = pActiveDatabase;
            MyORIS_Interface = pMyORIS_Interface;
            bool ImportPartResult = true; bool ListImportPartResult = true;
            // A new DataSet for each call. It is passed by ref to the file importer, which may
            // fill or replace it.
            DataTableForImport = new DataSet();
            Cursor.Current = Cursors.WaitCursor; // Keiciasi pelytes rodykles piktograma ta, kuri nustaciau zemiau
            if (ImportType == VELVETRO.ExportTypeENUM.ExportTypeToClipboard)
            {
                // If the clipboard returns null, an empty DataObject is used instead, so the
                // format check below fails and the method returns false.
                System.Windows.Forms.IDataObject importedClipboardInfo = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();//=============
                if (importedClipboardInfo.GetDataPresent("System.Data.DataSet"))
                {
                    DataTableForImport = (DataSet)importedClipboardInfo.GetData("System.Data.DataSet");
                }
                else
                {
                    // Only a DataSet on the clipboard is accepted; any other clipboard content
                    // ends the import here without an error message.
                    return false;
                }
            }
            else
            {
                ImportPartResult = MyImportData.ImportDataSet(MyORIS_Interface, ref DataTableForImport, ImportType, ImportFilePathAndName, true, false);
            }
            // Rows are processed only if loading succeeded. Otherwise ListImportPartResult keeps
            // its initial true, and the first error branch below reports the load failure.
            if (ImportPartResult == true)
            {
                ListImportPartResult = ListImportData(ActiveDatabase, DataTableForImport, InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default; // Grazinu pelytes rodykles piktograma
            if (ImportPartResult == false) // YRA KLAIDA, TAI PARODOM IŠPĖJIMĄ
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", DLL_Name);
                return false;
            }
            // ListImportData returns false only when a table lacks the ID column. Failures of
            // single rows are written to that row's result columns and do not reach this branch,
            // so this message shows the error the column check left in the database error list.
            if (ListImportPartResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, DLL_Name, true);
                return false;
            }
            return true;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, // ID turi būti numeryje 0!!! (kaip columns Names)
                                                bool InsertImportedRecords, OA_BusinessObject.Agreement ImportObject)
        {
            // Table i is paired with ColumnNamesForImport[i], so table 0 is handled as headers and
            // table 1 as items. This runs before the column check, so the check sees the names as
            // they are after this call.
            for (int i = 0; i < ImportedDataSet.Tables.Count; i++)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[i], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[i]);
            }
            //---Tikrinu ar yra visos kolonos, kurios būtinos importuojamoje lenteleje
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }
            //---
            int ImportTablesRowsCount = ImportedDataSet.Tables[0].Rows.Count; if (ImportTablesRowsCount == 0) { return true; }
            bool Result = true;
            //---Add columns for Results
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            int r = 0;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(r);
                r++;
                //---
                //---Kad žinočiau apie šios eilutes apdorojimo statusą įrašau true; rezultato apdoroojimo kodą ir aprašymą
                row["OA_ImportSucceeded"] = false;
                //---Paimu duomenis iš importuojamo DataSet ir įrašau į duomenų bazę
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    // The && chain stops at the first failing step. A row whose agreement cannot
                    // be created or loaded is never filled, and Update runs only when filling
                    // logged no errors. On success the object's ID is written back into the import
                    // row, replacing the file's own ID value.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                //---Jei netinkamų užrašymo exceptions === JEIGU DB klaidų, tai išimu klaidos kodą ir papildomą comentarą, kurie turėtų atsirasti DB klaidų lenteleje
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    // z is 0, so this branch always runs, and the resource DLL name is taken for
                    // the first logged error.
                    int z = 0;
                    if (z > -1)
                    {
                        foreach (DataRow ErrorRow in ActiveDatabase.ErrorDataTable.Rows)
                        {
                            // Errors are appended to whatever the row already holds, such as the
                            // 51195 note written by fillPropertiesFromImportRow. An empty cell
                            // reads as "", so the first entry has no separator. For example,
                            // errors 100 "a" and 200 "b" on an empty row give codes "100,200" and
                            // descriptions "a, |b, ".
                            row["OA_ImportErrorCode"] = row["OA_ImportErrorCode"] + (row["OA_ImportErrorCode"].ToString() == "" ? "" : ",") + ErrorRow["ErrorNumber"].ToString();
                            row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] + (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "|") + ErrorRow["Comment"].ToString() + ", ";
                        }
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(z);
                        // Clearing after every row keeps one row's errors out of the next row's
                        // final check in fillPropertiesFromImportRow, which fails on any logged
                        // error.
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
            for (int i = 0; i < ImportedResultsDataSet.Tables.Count; i++)
            {
                // Every table, items as well as headers, must carry the column named by
                // IDFieldName. The first table without it logs error 51003 and stops the whole
                // import before any row is saved.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataSet.Tables[i], ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.Agreement ImportObject)
        {

            // In insert mode a new agreement is started on the shared object, and the file's ID
            // value is not used for a lookup. Otherwise the existing agreement is loaded by that
            // value converted to an integer.
            if (InsertImportedRecords) // jeigu naujų kūrimui, tai važiuoju į kūrimą
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    // Returning false skips filling and saving for this row. Any errors left in
                    // the database error list are copied to the row by ListImportData.
                    return false;
                }
            }
            else if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
            {
                return false;
            }
            
            return true;
        }
        //-------------------------------------------------------------------------------------------------------------
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.Agreement ImportObject, bool IsImport = true)
        {            
            // The ID value is required in both modes, because it also selects this header's item
            // rows below. An empty value stops the row before any field is set.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
           
            // Each date column is optional. When one is present but its value cannot be read by
            // DateTime.TryParse under the current culture, an error is logged and the remaining
            // fields are still filled. The error check at the end then makes the row fail.
            DateTime DateResult;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date"))
            {
                if (DateTime.TryParse(row["Date"].ToString(), out DateResult))
                {
                    ImportObject.Date = DateResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            //~~~
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Number"))
                ImportObject.Number = MyORIS_Tools.GetStringValue(row["Number"].ToString());
            // Text fields are copied only when their column is present, so in update mode a file
            // that leaves a column out keeps the value loaded by Get. The Code column fills
            // DebitorCreditorCode.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Code"))
                ImportObject.DebitorCreditorCode = MyORIS_Tools.GetStringValue(row["Code"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.Comment = MyORIS_Tools.GetStringValue(row["Comment"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name of purchase object"))
                ImportObject.NameOfPurchaseObject = MyORIS_Tools.GetStringValue(row["Name of purchase object"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Additional information"))
                ImportObject.AdditionalInformation = MyORIS_Tools.GetStringValue(row["Additional information"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Purchase type"))
                ImportObject.PurchaseType = MyORIS_Tools.GetStringValue(row["Purchase type"].ToString());
            // Basis and Purpose/Date are read when present, even though ColumnNamesForImport does
            // not list them.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Basis"))
                ImportObject.Basis = MyORIS_Tools.GetStringValue(row["Basis"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Purpose/Date"))
                ImportObject.PurposeDate = MyORIS_Tools.GetStringValue(row["Purpose/Date"].ToString());
            
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Term of validity from"))
            {
                if (DateTime.TryParse(row["Term of validity from"].ToString(), out DateResult))
                {
                    ImportObject.TermOfValidityFrom = DateResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Term of validity from<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Term of validity to"))
            {
                if (DateTime.TryParse(row["Term of validity to"].ToString(), out DateResult))
                {
                    ImportObject.TermOfValidityTo = DateResult;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Term of validity to<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            
            //---Items
            ImportObject.ItemsView.Rows.Clear();
            DataTable ItemDataTable = new DataTable();
            // Single quotes in the ID are doubled for DataTable filter syntax, and the value is
            // compared as text. For example, an ID of 5'A gives the filter OA_AgreementsID='5''A'.
            string ItemFilter = "OA_AgreementsID='" + row["OA_AgreementsID"].ToString().Replace("'", "''") + "'";
            // The item table is optional. CopyToDataTable is called only when at least one row
            // matches, because it throws on an empty sequence.
            if (ImportedDataSet.Tables.Count > 1 && ImportedDataSet.Tables[1].Select(ItemFilter).Length > 0)
            {
                ItemDataTable = ImportedDataSet.Tables[1].Select(ItemFilter).CopyToDataTable();
            }
            if (ItemDataTable.Rows.Count == 0)
            {
                // A header without items is logged and copied to the row at once, then taken off
                // the error list. The row can therefore still be saved with no items, while an
                // error logged above it (a date that cannot be read) still stops the row.
                if (IsImport)
                {
                    // IsImport receives the caller's InsertImportedRecords, so this note is
                    // written only when inserting. In update mode a header without items passes
                    // without a note, and its ItemsView is left empty.
                    ActiveDatabase.ErrorAdd(51195, "", "[OA_AgreementsID]= " + row["OA_AgreementsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                    // The entry just added is the last in the error list, so ErrorsCount() - 1
                    // indexes it for both reading and removal.
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                    row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                    ActiveDatabase.ErrorDataTable.Rows.RemoveAt(ActiveDatabase.ErrorsCount() - 1);
                }
            }
            ItemDataTable.AcceptChanges();

            for (int c = 0; c < ItemDataTable.Rows.Count; c++)
            {
                // Each new item row is added to ItemsView before its cells are set. Only columns
                // present in the item table are copied; the rest keep the defaults NewRow gave
                // them.
                DataRow Newrow = ImportObject.ItemsView.NewRow();
                ImportObject.ItemsView.Rows.Add(Newrow);

                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Item code"))
                {
                    Newrow["Item code"] = ItemDataTable.Rows[c]["Item code"];
                }
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Purchase plan"))
                {
                    Newrow["Purchase plan"] = ItemDataTable.Rows[c]["Purchase plan"];
                }
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Cost centre"))
                    Newrow["Cost centre"] = ItemDataTable.Rows[c]["Cost centre"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "CPV group code"))
                    Newrow["CPV group code"] = ItemDataTable.Rows[c]["CPV group code"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "CPV code"))
                    Newrow["CPV code"] = ItemDataTable.Rows[c]["CPV code"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Quantity"))
                    Newrow["Quantity"] = ItemDataTable.Rows[c]["Quantity"];
                
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Unit"))
                    Newrow["Unit"] = ItemDataTable.Rows[c]["Unit"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Price"))
                    Newrow["Price"] = ItemDataTable.Rows[c]["Price"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Amount"))
                    Newrow["Amount"] = ItemDataTable.Rows[c]["Amount"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Budget"))
                    Newrow["Budget"] = ItemDataTable.Rows[c]["Budget"];
                
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Comment"))
                    Newrow["Comment"] = ItemDataTable.Rows[c]["Comment"];
                if (MyVELVETRO_Tools.IsColumnExists(ItemDataTable, "Approved budget cost unit code"))
                    Newrow["Approved budget cost unit code"] = ItemDataTable.Rows[c]["Approved budget cost unit code"];
            }
            ImportObject.ItemsView.AcceptChanges();
            // Any error still logged for this row fails it, so ListImportData skips Update. This
            // includes unreadable dates and errors from AddNew or Get, but not the 51195 note,
            // which was already removed.
            if (ActiveDatabase.ErrorsCount() > 0) { return false; }

            return true;
        }
    }    
}
