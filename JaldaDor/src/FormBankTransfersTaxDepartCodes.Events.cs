/*
 * Connects the form to its data. The two constructors copy the database handle, the connection and
 * the show mode, build the controls and call Init; any exception from Init is logged to the
 * database error list rather than thrown. Import reads a file into a DataTable and checks the
 * required columns. For each row it then creates or loads a business object, fills Code and Name,
 * saves it, and writes the outcome back into status columns added to that row. The saved records
 * are re-read and merged into the grid, and a result window is shown. The drill-down handler
 * merges records returned by another window into the grid's source table, and closing disposes the
 * helpers and the grid.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Data;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{    
    public partial class FormBankTransfersTaxDepartCodes : Form, TranslateMDI
    {
        /// <summary>
        /// Helper objects are created with the form and disposed in FormClosed, so they must not be
        /// used after the form closes.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Supplies the list query, Delete, ViewName and IDFieldName for this form. It is also
        /// disposed in FormClosed.
        /// </summary>
        private BankTransfersTaxDepartCodes MyBankTransfersTaxDepartCodes = new BankTransfersTaxDepartCodes();
        /// <summary>
        /// Holds the loaded list. Init fills it by ref, RefreshGrid replaces it, and the filter and
        /// refresh handlers pass it back to the grid.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// These field names are used to map translated import headers back to fields. They are
        /// also passed to the grid and to the import result window.
        /// </summary>
        string ColumnNamesForImport = "OA_BankTransfersTaxDepartCodesID,Code,Name";
        string TaskMenuGUID = "e224c5a9-d5a3-4179-bf4c-e184e3d8b820";
        /// <summary>
        /// FilterXML is the filter in XML form, and Filter is the WHERE text built from it. In
        /// selection mode the constructor stores the XML in Filter, and Init moves it into
        /// FilterXML before converting.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";

        #region GetBankTransfersTaxDepartCodesID

        /// <summary>
        /// Raised from FormClosing with SelectedIDs and OKClicked, so subscribers hear about every
        /// close, not only Choose.
        /// </summary>
        public event GetBankTransfersTaxDepartCodesIDEventHandler GetBankTransfersTaxDepartCodesID;   // Создаем событие
        // Создаем метод для возможности вызова события внутри нашего класса
        protected virtual void OnGetBankTransfersTaxDepartCodesID(GetBankTransfersTaxDepartCodesIDEventArgs e)
        {
            if (GetBankTransfersTaxDepartCodesID != null)   // Проверяем, есть ли на данное событие хотя бы 1 обработчик, в случае наличия вызываем событие
                GetBankTransfersTaxDepartCodesID(this, e);
        }
        #endregion GetBankTransfersTaxDepartCodesID

        /// <summary>
        /// Browsing constructor: SelectedIDs, Filter and SORT_String stay empty and
        /// ShowChooseButton stays false, so the Choose and Close buttons are hidden in non-MDI
        /// mode.
        /// </summary>
        public FormBankTransfersTaxDepartCodes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition   = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode       = pOAFormShowMode;
            ActiveDatabase       = pActiveDatabase;
            DBName               = pActiveDatabase.DatabaseName;

            // Only the connection matching the database edition is copied; the other stays null.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection; 
            else DBConnection      = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface     = pDORVOTRO_Interface;

            // Must run before Init, because Init repositions, resizes and configures the controls
            // created here.
            InitializeComponent();

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // The error is only logged, so the constructor still returns a form. The Load
                // handler later displays whatever errors are queued.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Selection constructor: pFilter_String is filter XML that Init converts to WHERE text,
        /// pSelectedIDs is a comma list preselected in Load, and pShowChooseButton shows the Choose
        /// and Close buttons.
        /// </summary>
        public FormBankTransfersTaxDepartCodes(OAFormShowModeENUM pOAFormShowMode,
                                          DataBase pActiveDatabase,
                                          DORVOTRO_Interface pDORVOTRO_Interface,
                                          string pSelectedIDs = "",
                                          string pFilter_String = "",
                                          string pSORT_String = "",
                                          bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;

            DBName = pActiveDatabase.DatabaseName;

            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            if (Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); 
            }
        }

        #region Import

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The toolbar button and the menu item open the same import dialog. Its OK result
            // comes back through dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            ImportData MyImportData = new ImportData();
            OA_BusinessObject.BankTransfersTaxDepartCodes ImportObject = new OA_BusinessObject.BankTransfersTaxDepartCodes();
            bool ListReadResult = true;
            bool ListImportDataResult = true;

            // Reads the file type and path chosen in the import dialog into ImportedDataTable.
            // False means the file itself could not be read, and the reason is in
            // MyImportData.ErrorDescription.
            ListReadResult = MyImportData.ImportDataTable(MyDORVOTRO_Interface,
                                                         ref ImportedDataTable,
                                                         dataTreeGridView1.ImportType,
                                                         dataTreeGridView1.ImportFilePathAndName);

            if (ListReadResult == true)
            {
                // e.InsertImportedRecords decides whether each row becomes a new record or updates
                // the existing record with that row's ID.
                ListImportDataResult = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            // On a read failure the handler stops here, before the grid is touched.
            if (ListReadResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                              -1,
                                              "Import error!",
                                              MyImportData.ErrorDescription,
                                              MyDORVOTRO_Tools.ErrorCommand,
                                              0,
                                              "ImportData",
                                              "",
                                              "Import", "VELVETRO");
                return;
            }

            if (ListImportDataResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                              ActiveDatabase,
                                              Assembly.GetExecutingAssembly().FullName,
                                              true);
            }

            // Reloads the imported records from the database. The IDs come from the ID column,
            // which ListImportData overwrote with each saved object's ID, so newly inserted
            // records are found too.
            DataTable TemporaryDataTable = ImportObject.GetDataTable(ActiveDatabase,
                                                                0,
                                                                ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")",
                                                                "",
                                                                0);

            // The result window is only shown when merging the reloaded rows into the grid reports
            // success.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TemporaryDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult ResultFormation =
                  new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, dataTreeGridView1,
                    MyBankTransfersTaxDepartCodes.IDFieldName, e.InsertImportedRecords,
                    ColumnNamesForImport, "") { Owner = MyVELVETRO_Tools.GetParentForm(this) };

                ResultFormation.Show();

                // Moves the cursor to the first reloaded record. If nothing was reloaded, Rows[0]
                // throws, the catch swallows it, and the cursor stays where it was.
                try { dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TemporaryDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true); }
                catch { }
            }
        }

        /// <summary>
        /// Returns false only when a required column is missing. Failures on individual rows do not
        /// change the return value; they are recorded in that row's OA_Import* columns instead.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase,
                                      DataTable ImportedDataTable,
                                      bool InsertImportedRecords,
                                      OA_BusinessObject.BankTransfersTaxDepartCodes ImportObject)
        {
            // Headers are translated back to field names before the column check, so a file
            // exported with translated headers still matches.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport,
                                                          MyDORVOTRO_Interface,
                                                          this.GetType().Namespace,
                                                          ImportedDataTable);

            if (CheckImportDataTableColumns(ImportedDataTable,
                                            InsertImportedRecords,
                                            ImportObject) == false)
                return false;

            int ImportedRecordCount = ImportedDataTable.Rows.Count;

            // An empty file succeeds at once, without a progress bar and without adding the status
            // columns.
            if (ImportedRecordCount == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
            bool IsSucceeded = true;
            int i = 0;
            // These status columns are read after the loop when building the reload ID list and by
            // the import result window.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            int LastErrorIndex;

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Starts as false, so every failure path below leaves the row marked as not
                // imported.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i = i + 1;

                // Short-circuit order matters: the object must be created or loaded before its
                // properties are set, and Update runs only on a filled object.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                     fillPropertiesFromImportRow(row, ImportObject) &&
                     ImportObject.Update() == true)
                {
                    // The ID is written back so that a newly inserted record's ID can be used to
                    // reload it.
                    row[ImportObject.IDFieldName] = ImportObject.ID;                    
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Takes the latest logged error, then clears the list so the next row's check
                    // in fillPropertiesFromImportRow does not see this row's errors. If nothing
                    // was logged, the status columns stay empty.
                    LastErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;

                    if (LastErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(LastErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();
            return IsSucceeded;
        }

        /// <summary>
        /// The same ImportObject is reused for every row. Insert mode resets it with AddNew, and
        /// update mode loads it with Get using the row's ID parsed by GetIntValue.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.BankTransfersTaxDepartCodes ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (ImportObject.AddNew(ActiveDatabase) == false) return false;
            }
            else if (ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()),
                                     ActiveDatabase, true) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the ID column and Code are required. Name is optional and is copied only when the
        /// column exists.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable,
                                                 bool InsertImportedRecords,
                                                 OA_BusinessObject.BankTransfersTaxDepartCodes ImportObject)
        {
            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
            {
                ActiveDatabase.ErrorAdd(51003,
                                      "",
                                      "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName,
                                      "",
                                      ErrorTypeENUM.ErrorType_Error,
                                      Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                      this.GetType().Name,
                                      "CheckImportDataTableColumns",
                                      "JaldaDor");

                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Code") == false)
            {
                ActiveDatabase.ErrorAdd(51003,
                                      "",
                                      "<T>Following columns have to be in import file:</T> [<T>Code</T>]",
                                      "",
                                      ErrorTypeENUM.ErrorType_Error,
                                      Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                      this.GetType().Name,
                                      "CheckImportDataTableColumns",
                                      "JaldaDor");

                return false;
            }

            return true;
        }

        /// <summary>
        /// The ID cell must be non-empty even in insert mode. The reported row number is 1-based,
        /// so the third row reads as 3.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, OA_BusinessObject.BankTransfersTaxDepartCodes ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> " +
                    "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataSetColumns", "JaldaDor");

                return false;
            }

            ImportObject.Code = row["Code"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Name")) ImportObject.Name = row["Name"].ToString().Trim();

            // Any error in the database list fails the row, including one logged by AddNew or Get
            // for this row.
            if (ActiveDatabase.ErrorsCount() > 0) return false;

            return true;
        }
        
        #endregion Import

        #region FormOptions

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        #endregion


        #region Drill down

        /// <summary>
        /// e.ReturnValue is a comma list of IDs returned from a drill-down window. The value "-1"
        /// skips record merging, and the grid is refreshed through Invoke when this runs off the UI
        /// thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke((MethodInvoker)delegate { dataTreeGridView1.RefreshGrid(); });

                return;
            }

            OA_BusinessObject.BankTransfersTaxDepartCodes ForSyncronization = new OA_BusinessObject.BankTransfersTaxDepartCodes();
            DataTable TMPDataTable = new DataTable();

            // One query loads every returned record, because the ID list is placed verbatim inside
            // IN (...).
            ForSyncronization.ListFillData(ActiveDatabase,
                                          ref TMPDataTable,
                                          0,
                                          ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")",
                                          "",
                                          0);

            // Stops when ShowErrorMessage reports that it displayed errors from the load.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                               ActiveDatabase,
                                               Assembly.GetExecutingAssembly().FullName,
                                               true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // The grid's source table is updated inside Invoke. Each returned ID is merged
            // separately from TMPDataTable, and the grid is redrawn once afterwards.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable MySourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable,
                                                                      ref MySourceDataTable,
                                                                      ForSyncronization.IDFieldName,
                                                                      ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                });
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens the same drop-down as its arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        #endregion Drill down

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that dataTreeGridView1_BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
         
        /// <summary>
        /// Releases the list, the helpers and the grid. A forced collection runs only when the
        /// database setting EnableLaunchGCC is "1".
        /// </summary>
        private void FormBankTransfersTaxDepartCodes_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyBankTransfersTaxDepartCodes.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
        }
    }
}
