/*
 * Imports purchase plan transactions from a file or from a DataSet on the clipboard, and saves
 * each one through a shared PurchasePlanTransaction object. ImportData loads the DataSet and
 * passes it to ListImportData. ListImportData maps the column names of each table, checks that
 * every table has the ID column, then walks the header rows of table 0. For each header row it
 * creates a new transaction of the row's type or loads the existing one by ID, fills its fields,
 * attaches the matching item rows from table 1 and calls Update. The outcome and error codes of
 * each row go into four status columns added to table 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Data;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
/// Import of purshase plan transactions
/// </summary>
    public class ClassPurchasePlanTransactionstImport
    {
       #region "Varables defination"
        /// <summary>
        /// Two column lists, indexed by table position: entry 0 holds the header fields for table
        /// 0, and entry 1 holds the item fields for table 1. Items are linked to their header
        /// through OA_TransactionsID.
        /// </summary>
        public string[] ColumnNamesForImport = { "OA_TransactionsID,Delay,Purchase plan transaction type,Transaction date,Document date,Document number,Purchase plan,Budget,Cost centre,Comment"

,"OA_TransactionsID,OA_ManagerialEntriesID,CPV group code,Commitment CPV code,Quantity,Unit,Price,Amount,Approved budget cost unit code,Commitment cost unit code" };

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// One object is reused for every row. Each row first calls AddNew or Get on it, and only
        /// then are its properties set and Update called.
        /// </summary>
        private PurchasePlanTransaction ImportObject = new PurchasePlanTransaction();
        private ImportData MyImportData = new ImportData();
        private DORVOTRO_Interface MyORIS_Interface;
        private DataBase ActiveDatabase;
        private string DefaultCopyPasteButton = "0";


        /// <summary>
        /// Holds the imported tables after ImportData runs. Table 0 then also carries the status
        /// columns added by ListImportData, so a caller can read the outcome of each row from it.
        /// </summary>
        public DataSet DataTableForImport;

        /// <summary>
        /// Disposes the four helper objects and sets their fields to null. ImportData and the
        /// methods below dereference these fields, so the instance can't be used again after this
        /// call.
        /// </summary>
        public void Dispose()
        {

          
                    MyVELVETRO_Tools.Dispose();
                    MyVELVETRO_Tools = null;
                    MyORIS_Tools.Dispose();
                    MyORIS_Tools = null;

                    ImportObject.Dispose();
                    ImportObject = null;

                    MyImportData.Dispose();
                    MyImportData = null;
    
        }
        #endregion"Varables defination"

        #region "Import purshase plan transactions data"
        /// <summary>
        /// Returns false when nothing could be read, or when the column check fails; in both cases
        /// an error dialog is shown. Failures on single rows don't change the result: they are
        /// reported only in the status columns of DataTableForImport.
        /// </summary>
        public Boolean ImportData(DataBase pActiveDatabase, DORVOTRO_Interface pMyORIS_Interface, VELVETRO.ExportTypeENUM ImportType, string ImportFilePathAndName, bool InsertImportedRecords, string DLL_Name, string AskQuestionFromForm = "")
    {
        ActiveDatabase = pActiveDatabase;
        MyORIS_Interface = pMyORIS_Interface;

        bool ok = true;
        bool retImport = true;


        DataTableForImport = new DataSet();

        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

        // In clipboard mode the data must have been placed under the DataSet type-name format. Any
        // other clipboard content returns false at once, with no message.
        if (ImportType == VELVETRO.ExportTypeENUM.ExportTypeToClipboard)
        {      
                IDataObject data = Clipboard.GetDataObject() ?? new DataObject();
                if (data.GetDataPresent("System.Data.DataSet"))
                {
                    DataTableForImport = (DataSet)data.GetData("System.Data.DataSet");
                }
                else
                {
                    return false;
                }
        }
        else
        {
                    // ImportDataSet fills DataTableForImport through the ref argument. When it
                    // fails, its ErrorDescription is the text shown further down.
                    ok = MyImportData.ImportDataSet(MyORIS_Interface, ref DataTableForImport, ImportType, ImportFilePathAndName, true, false);
        }
                   

        if (ok == true)
        {
                        retImport = ListImportData(ActiveDatabase, DataTableForImport, InsertImportedRecords, ImportObject);
        }

        System.Windows.Forms.Cursor.Current = Cursors.Default;

        // A read failure is reported with the importer's own description. A false result from
        // ListImportData is reported from the errors logged on the active database, which come
        // from the column check.
        if (ok == false)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", DLL_Name);
            return false;
        }
          
        if (retImport == false)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, DLL_Name, true);
            return false;
        }
          

        return true;
        }

        /// <summary>
        /// The ImportObject parameter hides the field of the same name, but callers pass that
        /// field. The method returns false only when the column check fails. With the check passed,
        /// it returns true even when every row fails.
        /// </summary>
        private Boolean ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, Boolean InsertImportedRecords, PurchasePlanTransaction ImportObject)
    {

        int TabelNo=0;

        for (TabelNo = 0; TabelNo < ImportedDataSet.Tables.Count; TabelNo++)
        {
            // The column list is picked by the same index as the table. Later lookups by names
            // such as "Transaction date" or "Quantity" rely on the names this step leaves on the
            // columns.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[TabelNo], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[TabelNo]);
        }
                



        // Chceck the exists of all need columns in imported dataset
        if (CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords) == false)
        {
            return false;
        }

        // Only table 0 is walked: its rows are the transaction headers. Table 1 is read per header
        // inside fillPropertiesFromImportRow.
        int RowsCount = ImportedDataSet.Tables[0].Rows.Count;

        if (RowsCount == 0)
        { // If datatable have't any rows
            return true;
        } // If datatable have't any rows

        Boolean RetImport = true;
        int ID = 0;


        // Status columns for the caller. They are added only after the empty check, so an import
        // with no rows leaves table 0 without them.
        ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(Boolean));
        ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
        ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
        ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));


                    MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

        foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
        { // List rows
                        MyORIS_Interface.Progress(ID);
            ID++;
            int SubID;
            // Starts as false and becomes true only when the object is created or loaded, filled
            // and updated, so a row that stops at any step stays false.
            row["OA_ImportSucceeded"] = false;

            // The transaction type is parsed from each row, but it is used only in insert mode,
            // where it is passed to AddNew.
            if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject, MyORIS_Tools.GetIntValue(row["Purchase plan transaction type"].ToString())))
            { // Detect code and parent ID in row

                if (fillPropertiesFromImportRow(row, ImportedDataSet , ImportObject, InsertImportedRecords))
                { // fill properties from IMport rowROW


                    if (ImportObject.Update())
                    {
                        // The ID assigned on save replaces the row's ID. Items were already
                        // matched by the file's ID before this point, so the order of these steps
                        // matters.
                        row[ImportObject.IDFieldName] = ImportObject.ID;
                        row["OA_ImportSucceeded"] = true;
                    } //
                } // fill properties from IMport rowROW
            } // Detect code and parent ID in row


            // Errors evaluation
            if (ActiveDatabase.ErrorsCount() > 0)
            {

                // SubID is fixed at 0, so the block always runs and the translation resource is
                // read for the first error.
                SubID = 0;
                if (SubID > -1)
                {
                    foreach (DataRow ErrorRow in ActiveDatabase.ErrorDataTable.Rows)
                    {
                        // Appends to what is already in the row, including a code copied there by
                        // the missing-items warning. DBNull converts to an empty string, so the
                        // first value gets no separator. For example, errors 0 and 51003 give
                        // "0,51003", and comments A and B give "A, |B, ".
                        row["OA_ImportErrorCode"] += (row["OA_ImportErrorCode"].ToString() == "" ? "" : ",") + ErrorRow["ErrorNumber"].ToString();
                        row["OA_ImportErrorDescriprion"] += (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "|") + ErrorRow["Comment"].ToString() + ", ";
                    }
                    row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(SubID);
                    // Clears the error table after each row, so errors from one row aren't counted
                    // against the next. This matters for the ErrorsCount check at the end of
                    // fillPropertiesFromImportRow.
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            } // Errors evaluation
        } // List rows


                    MyORIS_Interface.ProgressFinish();


        return RetImport;
    }



        /// <summary>
        /// Only the ID column is required, and it must be present in every table the DataSet
        /// holds. All other columns are optional and are applied only when present.
        /// </summary>
        private Boolean CheckImportDataSetColumns(DataSet ImportedResultsDataSet , Boolean InsertImportedRecords)
        {
            // Returns at the first table that lacks the ID column, so only one error is logged
            // even when several tables lack it.
            for (int i = 0; i < ImportedResultsDataSet.Tables.Count; i++)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataSet.Tables[i] , ImportObject.IDFieldName) == false)
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In insert mode the row's ID value is ignored here, and a new object of the given type is
        /// created. In edit mode the ID is parsed to an int and the existing transaction is loaded.
        /// Either failure skips the row, leaving any logged errors for the caller's loop.
        /// </summary>
        private Boolean DetectCodeAndParent(DataRow row, Boolean InsertImportedRecords, PurchasePlanTransaction ImportObject, int PurchasePlanTransactionType)
        {
            if (InsertImportedRecords == true)
            { // Insert record
                if (ImportObject.AddNew(ActiveDatabase, PurchasePlanTransactionType) == false)
                {
                    return false;
                }
            } // Insert record
            else
            {  // Edit record
                if (ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
                {
                    return false;
                }
            }  // Edit record

            return true;
        }


        /// <summary>
        /// IsImport receives the caller's InsertImportedRecords, so the missing-items warning below
        /// is handled only when inserting. The method returns false if any error is still logged
        /// when it ends, and the caller then skips Update.
        /// </summary>
        private Boolean fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, PurchasePlanTransaction ImportObject, Boolean IsImport = true)
    {
        // The ID is required even when inserting, because it is the key that links the items in
        // table 1. The row number is 1-based: the third row reports [3].
        if (row[ImportObject.IDFieldName].ToString() == "")
        {
            ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName  + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
            return false;
        }

        DateTime TryDate = new DateTime();
        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Transaction date"))
        {
            // An empty or unparsable date logs an error but leaves the property as AddNew or Get
            // set it. The logged error still makes the row fail at the end.
            if (DateTime.TryParse(row["Transaction date"].ToString(), out TryDate))
            {
                ImportObject.TransactionDate = TryDate;
            }
            else
            {
                ActiveDatabase.ErrorAdd(0, "", "Transaction date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
            }

        }
        Boolean TryBoolean = new Boolean();


        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Delay"))
        {
            // Boolean.TryParse accepts only "true" or "false", in any letter case. A blank cell
            // gives false with no error; a value such as "1" or "yes" also gives false but logs an
            // error.
            if (Boolean.TryParse(row["Delay"].ToString(), out TryBoolean))
            {
                ImportObject.TransactionDelay = (Boolean)TryBoolean;
            }
            else if (String.IsNullOrWhiteSpace(row["Delay"].ToString()))
            {
                ImportObject.TransactionDelay = false;
            }
            else
            {
                ImportObject.TransactionDelay = false;
                ActiveDatabase.ErrorAdd(0, "", "Delay" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
            }
        }


        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
        {
            if (DateTime.TryParse(row["Document date"].ToString(), out TryDate))
            {
                ImportObject.DocumentDate = TryDate;
            }
            else
            {
                ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
            }
        }

        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
        {
            // Text fields are copied only when their column exists, so on edit a column left out
            // of the file keeps the stored value.
            ImportObject.Comment = MyORIS_Tools.GetStringValue(row["Comment"].ToString());
        }

        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
        {
            ImportObject.TransactionDocumentNumber = MyORIS_Tools.GetStringValue(row["Document number"].ToString());
        }

        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Purchase plan"))
        {
            ImportObject.PurchasePlan = MyORIS_Tools.GetStringValue(row["Purchase plan"].ToString());
        }
        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Budget"))
        {
            ImportObject.Budget = MyORIS_Tools.GetStringValue(row["Budget"].ToString());
        }
        if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
        {
            ImportObject.CostCentreName = MyORIS_Tools.GetStringValue(row["Cost centre"].ToString());
        }


        // Clears the lines already held by the object, so in edit mode the imported items replace
        // them rather than adding to them.
        ImportObject.EntriesView.Rows.Clear();
        DataTable tbImportParent = new DataTable();
        if (ImportedDataSet.Tables.Count > 1)
        {
            // Single quotes are doubled for the Select expression, so an ID of O'B becomes 'O''B'.
            // The match is a string comparison on OA_TransactionsID.
            string TransactionFilter = "OA_TransactionsID='" + row["OA_TransactionsID"].ToString().Replace("'", "''") + "'";
            if (ImportedDataSet.Tables[1].Select(TransactionFilter).Length > 0)
            {
                // The copy keeps the schema of table 1. When there is no table 1 or no match,
                // tbImportParent stays an empty table with no columns.
                tbImportParent = (ImportedDataSet.Tables[1].Select(TransactionFilter)).CopyToDataTable();
            }

        }



        if (tbImportParent.Rows.Count == 0)
        {
            if (IsImport == true)
            {
                // Missing items are logged as a warning and copied onto the row. The warning is
                // then taken off the error table, so a transaction without items does not fail the
                // check at the end of this method, while an error logged above still does.
                ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann\'t found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                ActiveDatabase.ErrorDataTable.Rows.RemoveAt(ActiveDatabase.ErrorsCount() - 1);
            }

        }
        tbImportParent.AcceptChanges();
        for (int i = 0; i < tbImportParent.Rows.Count; i++)
        {

            // The new row is added to EntriesView before its cells are set. Each item column is
            // copied only if the import table has it, and the target column must exist in
            // EntriesView under the same name. OA_ManagerialEntriesID is not copied.
            DataRow NewRow = ImportObject.EntriesView.NewRow();
            ImportObject.EntriesView.Rows.Add(NewRow);

 
                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "CPV group code"))
                {
                    NewRow["CPV group code"] = tbImportParent.Rows[i]["CPV group code"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Commitment CPV code"))
                {
                    NewRow["Commitment CPV code"] = tbImportParent.Rows[i]["Commitment CPV code"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Quantity"))
                {
                    NewRow["Quantity"] = tbImportParent.Rows[i]["Quantity"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Unit"))
                {
                    NewRow["Unit"] = tbImportParent.Rows[i]["Unit"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Price"))
                {
                    NewRow["Price"] = tbImportParent.Rows[i]["Price"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Amount"))
                {
                    NewRow["Amount"] = tbImportParent.Rows[i]["Amount"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Approved budget cost unit code"))
                {
                    NewRow["Approved budget cost unit code"] = tbImportParent.Rows[i]["Approved budget cost unit code"];
                }

                if (MyVELVETRO_Tools.IsColumnExists(tbImportParent, "Commitment cost unit code"))
                {
                    NewRow["Commitment cost unit code"] = tbImportParent.Rows[i]["Commitment cost unit code"];
                }


        }

        ImportObject.EntriesView.AcceptChanges();
        // Any error logged for this row, by the checks above or by AddNew or Get, fails the row.
        // The removed warning doesn't count.
        if (ActiveDatabase.ErrorsCount() > 0)
        {
            return false;
        }

        return true;
    }

        #endregion "Import purshase plan transactions data"

    }
}
