/*
 * Edits the schema of one SQL Server table in three in-memory DataTables, one each for column
 * definitions, foreign keys and indexes, each bound to its own grid page. The constructor reads
 * the table's current columns, keys, indexes and the server's type and table lists into the DBF_*
 * tables, then copies them into the editable tables, which keep "Source ..." values so later edits
 * can be compared with what the database holds. Save opens one transaction and runs SaveTableInfo,
 * SaveFKInfo and SaveIndexInfo in that order; each diffs the edited rows against the originals and
 * sends DDL through RunSQLCommand, and any false result rolls everything back. Import and export
 * move all three tables at once as a three-table DataSet whose required columns are listed in
 * ColumnNamesForImport. Closing asks for confirmation when unsaved edits exist, stores grid and
 * form options, and raises GetFormTableUpdate with the table name and whether a save succeeded.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;

#endregion

namespace MelroRo
{
    public partial class FormTableUpdate : Form
    {
        #region Internal Variables

        #region event

        /// <summary>
        ///     GetFormTableUpdate
        /// </summary>
        [System.ComponentModel.Category("Action")]
        [System.ComponentModel.Description("Event on form table update.")]
        public event GetFormTableUpdateEventHandler GetFormTableUpdate;

        #endregion

        #region import/export

        /// <summary>
        /// One comma-separated column list per import table, in the fixed order FieldDescription,
        /// References, Indexes. CheckImportDataSetColumns requires exactly this many tables and
        /// every listed name in the matching table, and the export handler passes the same array,
        /// so a file exported here passes the import check. Example: the third table must contain
        /// "Index name", "Unique" and "Columns".
        /// </summary>
        private readonly string[] ColumnNamesForImport = new[]
        {
            "Column name,Data type,Length,Scale,Allow null,"
            + "Primary key,Default value,Source Column Name,Source Data Type,Source Length,Source Scale,"
            + "Source Allow Nulls,Source Primary Key,Source Default value",

            "Related table,Related column,Key name,Related table Autoincrement field",
            "Index name,Unique,Columns"
        };

        /// <summary>
        /// File name handed to the import dialog as its starting value when the Import button is
        /// clicked.
        /// </summary>
        private string ExportFileName = "";

        #endregion

        #region dorvotro tools

        /// <summary>
        /// Helper instance used for row lookups, row copying and the EnableProgramming permission
        /// flag; it is disposed in FormTableUpdate_FormClosed.
        /// </summary>
        private readonly GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Helper that builds the three editable tables, reads schema information from the database
        /// and creates new tables; disposed when the form closes.
        /// </summary>
        private readonly MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();
        /// <summary>
        /// Helper for translation, messages, required-field marking and saving form options;
        /// disposed when the form closes.
        /// </summary>
        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        #endregion

        #region current DB

        /// <summary>
        /// Columns of the existing table as read at construction; AlterTable walks its COLUMN_NAME
        /// values to find database columns that no edited row still claims as its source.
        /// </summary>
        private DataTable DBDataTable = new DataTable();
        /// <summary>
        /// Primary key information of the existing table, used once to mark key columns while
        /// filling FieldDescription.
        /// </summary>
        private DataTable DBF_PK = new DataTable();
        /// <summary>
        /// Foreign keys as they exist in the database; AlterFK compares its "ForeignKey" and
        /// "ReferenceColumnName" values with the edited References rows.
        /// </summary>
        private DataTable DBF_References = new DataTable();
        /// <summary>
        /// Indexes as they exist in the database, copied into Indexes when the form is built.
        /// </summary>
        private DataTable DBF_Indexes = new DataTable();
        /// <summary>
        /// Server data type catalogue with "name", "precision" and "max_length" columns; when it
        /// holds no rows, GetFieldLength and the data type combo fall back to built-in lists.
        /// </summary>
        private DataTable DBF_DataTypes = new DataTable();
        /// <summary>
        /// List of tables in the database; the References combo shows the value in column index 2
        /// of each row.
        /// </summary>
        private DataTable DBF_DataTable = new DataTable();

        #endregion

        #region tables data

        /// <summary>
        /// Editable column list bound to the first grid. Each row carries the edited values plus
        /// the "Source ..." values read from the database; an empty Source Column Name marks a
        /// column added in this form, which AlterTable turns into an ADD.
        /// </summary>
        private DataTable FieldDescription = new DataTable();
        /// <summary>
        /// Editor description for the first grid; one row is added to it so that "Data type" is
        /// edited through a combo box.
        /// </summary>
        private DataTable FieldDescriptionFieldDescription = new DataTable();
        /// <summary>
        /// Editable foreign key rows bound to the second grid, with Key name, Related table,
        /// Related column and Related table Autoincrement field.
        /// </summary>
        private DataTable References = new DataTable();
        /// <summary>
        /// Editor description for the second grid, making "Related table" a combo box.
        /// </summary>
        private DataTable ReferencesFieldDescription = new DataTable();
        /// <summary>
        /// Editable index rows bound to the third grid: Index name, Unique and Columns.
        /// </summary>
        private DataTable Indexes = new DataTable();
        /// <summary>
        /// Snapshot of Indexes taken right after loading; AlterIndex diffs Indexes against it, so
        /// it must not be changed by later edits.
        /// </summary>
        private DataTable IndexesClone = new DataTable();
        /// <summary>
        /// Editor description for the third grid, making "Columns" a text box with a button.
        /// </summary>
        private DataTable IndexesFieldDescription = new DataTable();

        #endregion

        #region form controll

        /// <summary>
        /// 0 means a new table: the create paths are used in every Save step, the caption becomes
        /// "New table" and an ID column can be generated. Any other value takes the alter paths
        /// against an existing table.
        /// </summary>
        private int UpdateAction;
        /// <summary>
        /// Set at the end of the constructor, so the table name box's Leave handler only copies the
        /// text into TableName once the form is fully built.
        /// </summary>
        private bool formAlreadyActive;
        /// <summary>
        /// Becomes true after a committed save and is passed to GetFormTableUpdate listeners when
        /// the form closes.
        /// </summary>
        private bool OKClicked;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler; FormClosing reads it to decide whether to warn about lost
        /// changes, and a successful save clears it first so no warning appears.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Connection taken from the active database; schema reads, the save transaction and every
        /// DDL command run on it.
        /// </summary>
        private SqlConnection DBConnection;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Transaction of the save in progress; RunSQLCommand attaches it to every command, so it
        /// has to be begun before any Save* method runs.
        /// </summary>
        private SqlTransaction oTrans;
        /// <summary>
        /// Name used in every generated statement; updated from the text box on Leave and by
        /// import.
        /// </summary>
        public string TableName;
        /// <summary>
        /// Name at the moment the form opened; AlterTable renames the table when TableName differs
        /// from it.
        /// </summary>
        private string OldTabelName;

        #endregion

        #endregion

        #region EV

        /// <summary>
        ///     OnGetFormTableUpdate
        /// </summary>
        /// <param name="e">args</param>
        protected virtual void OnGetFormTableUpdate(GetFormTableUpdateEventArgs e)
        {
            // Raises the event only when at least one handler is attached, because invoking a null
            // delegate would throw.
            if (GetFormTableUpdate != null)
            {
                GetFormTableUpdate(this, e);
            }
        }

        #endregion

        #region Init

        /// <summary>
        ///     Form
        /// </summary>
        /// <param name="pUpdateAction">UpdateAction</param>
        /// <param name="pTableName"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        public FormTableUpdate(int pUpdateAction, string pTableName,
            OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Fields are stored before InitializeComponent because the later fill steps and
            // translation read them.
            UpdateAction = pUpdateAction;
            TableName = pTableName;
            OldTabelName = TableName;
            ActiveDatabase = pActiveDatabase;
            DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            ShowInTaskbar = true;

            // A new-table form gets its own caption; every other action keeps the designer
            // caption.
            if (UpdateAction == 0)
            {
                Text = "New table";
            }
            // The empty editing tables and editor descriptions must exist before ReadTableFromDB
            // loads the DBF_* tables and the Fill* methods copy data into them and bind them to
            // the grids.
            CreateTableForFieldDescr();
            CreateTableForReferences();
            CreateTableForIndexes();
            ReadTableFromDB();
            FillTableForFieldDescr();
            FillTableForReferences();
            FillTableForIndexes();


            // Translation runs after all controls exist so that their texts can be replaced.
            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this,
                MyDORVOTRO_Interface,
                null, false);


            // From here on, leaving the table name box updates TableName.
            formAlreadyActive = true;
            // Save and Import stay disabled unless the database licence flag
            // LicenseCreateTablesAndViews equals 1 or the programming flag is on; buttonOK_Click
            // repeats the same check.
            buttonOK.Enabled = false;
            toolStripButtonImport.Enabled = false;

            if (ActiveDatabase.LicenseCreateTablesAndViews == 1 || MyDORVOTRO_Tools.EnableProgramming)
            {
                buttonOK.Enabled = true;
                toolStripButtonImport.Enabled = true;
            }

        }

        /// <summary>
        ///     CreateTableForFieldDescr
        /// </summary>
        private void CreateTableForFieldDescr()
        {
            // The helper builds FieldDescription's columns; the editor description then gets one
            // row overriding how "Data type" is edited.
            MyMelroRo_Tools.CreateTableForFieldDescr(ref FieldDescription);
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionFieldDescription);

            // Values follow the column order of the description table: the column name three
            // times, three empty strings, five false flags and the edit type. The combo's items
            // come from dataTreeGridView1_ComboBoxButtonClick_1.
            FieldDescriptionFieldDescription.Rows.Add(new object[]
            {
                "Data type", "Data type", "Data type",
                "", "", "", false, false, false, false, false,
                ColumnEditTypeENUM.ComboBox
            });
        }

        /// <summary>
        ///     CreateTableForReferences
        /// </summary>
        private void CreateTableForReferences()
        {
            MyMelroRo_Tools.CreateTableForReferences(ref References);
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref ReferencesFieldDescription);

            // "Related table" becomes a combo; dataTreeGridView2_ComboBoxButtonClick_1 fills it
            // with the database's table names.
            ReferencesFieldDescription.Rows.Add(new object[]
            {
                "Related table", "Related table", "Related table",
                "", "", "", false, false, false, false, false,
                ColumnEditTypeENUM.ComboBox
            });
        }

        /// <summary>
        ///     CreateTableForIndexes
        /// </summary>
        private void CreateTableForIndexes()
        {
            MyMelroRo_Tools.CreateTableForIndexes(ref Indexes);
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref IndexesFieldDescription);

            // "Columns" gets a button editor; dataTreeGridView3_BeforeUpdate_1 cancels the
            // in-place edit and opens a column picker instead.
            IndexesFieldDescription.Rows.Add(new object[]
            {
                "Columns", "Columns", "Columns",
                "", "", "", false, false, false, false, false,
                ColumnEditTypeENUM.TextBoxButton
            });
        }

        /// <summary>
        ///     ReadTableFromDB
        /// </summary>
        private void ReadTableFromDB()
        {
            // The wait cursor set here is reset at the end of FillTableForFieldDescr, which the
            // constructor runs next.
            Cursor.Current = Cursors.WaitCursor;
            // The box shows the name passed to the constructor, empty or not, before any schema is
            // read.
            textBoxTableName.Text = TableName;
            try
            {
                // Reads run one after another, so if one fails the earlier DBF_* tables hold fresh
                // data and the later ones keep their previous contents, which at construction are
                // empty tables.
                DBDataTable = MyMelroRo_Tools.DBTableColumnNames(TableName, DBConnection);
                DBF_PK = MyMelroRo_Tools.DBTablePK(TableName.Trim(), DBConnection);
                DBF_References = MyMelroRo_Tools.DBTableReferences(TableName, DBConnection);
                DBF_Indexes = MyMelroRo_Tools.DBTableIndexes(TableName, DBConnection);
                DBF_DataTypes = MyMelroRo_Tools.DBDataTypes(DBConnection);
                DBF_DataTable = MyMelroRo_Tools.DBTableNames(DBConnection);
            }
            catch (SqlException ee)
            {
                // On a SqlException the constructor goes on with whatever was read; an empty
                // DBF_DataTypes then switches type handling to the built-in lists.
                string strErrMsg = "";
                // Each server error adds a block with its index, message and source to the text.
                for (int i = 0; i < ee.Errors.Count; i++)
                {
                    strErrMsg += "Index #" + i + "\r\n" +
                                "Message: " + ee.Errors[i].Message + "\r\n" +
                                "Source: " + ee.Errors[i].Source + "\r\n";
                }
            }
        }

        /// <summary>
        ///     FillTableForFieldDescr
        /// </summary>
        private void FillTableForFieldDescr()
        {
            // The helper merges the table's columns, primary key and type data into
            // FieldDescription, setting both the edited and the "Source ..." values.
            MyMelroRo_Tools.FillDBTableFieldDescription(ref FieldDescription, DBDataTable, DBF_PK,
                DBF_DataTypes);
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;

            // The grid's own export options are hidden because dataTreeGridView1_BeforeStartExport
            // cancels the grid export and writes all three tables itself.
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = false;
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsIsVisible = false;
            dataTreeGridView1.ExportCheckBoxExportVisibleColumnsIsVisible = false;
            dataTreeGridView1.ExportCheckBoxExportVisibleColumnsValue = false;
            // Export and import use the same spreadsheet type so an exported file can be read
            // back.
            dataTreeGridView1.exportType = ExportTypeENUM.ExportTypeToExcell;
            dataTreeGridView1.ImportType = ExportTypeENUM.ExportTypeToExcell;


            // Default layout: the seven editable columns are shown and frozen, and all "Source
            // ..." columns are hidden, so users see only current values while the originals stay
            // in the table for comparison. Column names here must match FieldDescription's column
            // names.
            dataTreeGridView1.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style>  <GridStyle></GridStyle>  <ColumnStyle>    <Column Name=\"Column name\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"1\" Width=\"100\"><Grid Alignment=\"MiddleLeft\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Data type\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"2\" Width=\"100\"><Grid Alignment=\"MiddleLeft\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Length\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"3\" Width=\"100\"><Grid Alignment=\"MiddleRight\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Scale\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"4\" Width=\"100\"><Grid Alignment=\"MiddleRight\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Allow null\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"5\" Width=\"100\"><Grid Alignment=\"MiddleCentre\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Primary key\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"6\" Width=\"100\"><Grid Alignment=\"MiddleCentre\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Default value\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"7\" Width=\"100\"><Grid Alignment=\"MiddleLeft\" WrapMode=\"NotSet\" Format=\"#,,#\" StatisticFunction=\"\" NullValue=\"\" /></Column>    <Column Name=\"Source Column Name\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Data Type\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Length\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Scale\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Allow Nulls\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Primary Key\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>    <Column Name=\"Source Default value\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"6\" Width=\"100\"></Column>  </ColumnStyle></Style>";

            // Binds the table with its editor description; each grid gets its own key built from
            // the form's Name and the table's role.
            dataTreeGridView1.SetDataSourse(FieldDescription, ActiveDatabase,
                FieldDescriptionFieldDescription, "",
                Name + "/FieldDescription", MyDORVOTRO_Interface, "", "",
                null, null, null, "");


            // Ends the wait cursor begun in ReadTableFromDB.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        ///     FillTableForReferences
        /// </summary>
        private void FillTableForReferences()
        {
            // The references grid allows editing, find and style, but import and export are not
            // enabled on it here.
            dataTreeGridView2.EnableInsert = true;
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnableDelete = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableStyle = true;

            // Copies the database's foreign keys into the editable References table before binding
            // it.
            MyMelroRo_Tools.FillDBTableReferences(ref References, DBF_References);

            dataTreeGridView2.SetDataSourse(References, ActiveDatabase,
                ReferencesFieldDescription, "",
                Name + "/References", MyDORVOTRO_Interface, "", "",
                null, null, null, "");
        }

        /// <summary>
        ///     FillTableForIndexes
        /// </summary>
        private void FillTableForIndexes()
        {
            // The index grid gets the same options as the references grid.
            dataTreeGridView3.EnableInsert = true;
            dataTreeGridView3.EnableUpdate = true;
            dataTreeGridView3.EnableDelete = true;
            dataTreeGridView3.EnableFined = true;
            dataTreeGridView3.EnableStyle = true;

            // Copies the database's indexes into the editable Indexes table before binding it.
            MyMelroRo_Tools.FillDBTableIndexes(ref Indexes, DBF_Indexes);

            dataTreeGridView3.SetDataSourse(Indexes, ActiveDatabase,
                IndexesFieldDescription, "",
                Name + "/Indexes", MyDORVOTRO_Interface, "", "",
                null, null, null, "");

            // Deep copy of the loaded indexes; edits made through the grid change Indexes only,
            // leaving this baseline for AlterIndex.
            IndexesClone = Indexes.Copy();
        }

        /// <summary>
        ///     AddIndexRecord
        /// </summary>
        /// <param name="IndexName"></param>
        /// <param name="IsUnique"></param>
        /// <param name="Columns"></param>
        private void AddIndexRecord(string IndexName, bool IsUnique, string Columns)
        {
            // Rows with an empty index name are ignored; values go in the column order name,
            // unique, columns.
            if (IndexName != "")
            {
                Indexes.Rows.Add(new object[] { IndexName, IsUnique, Columns });
            }
        }

        /// <summary>
        ///     CheckFields
        /// </summary>
        /// <returns></returns>
        private bool CheckFields()
        {
            // A name made only of spaces counts as empty; the box is marked as required and the
            // caller stops.
            if (textBoxTableName.Text.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxTableName, true);
                return false;
            }
            return true;
        }

        #endregion

        #region events

        /// <summary>
        ///     buttonOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Without a table name nothing is sent to the database.
            if (!CheckFields())
            {
                return;
            }

            // When programming mode is off and the licence flag is not 1, a message is shown and
            // the save stops before any transaction is opened.
            if (!MyDORVOTRO_Tools.EnableProgramming)
            {
                if (ActiveDatabase.LicenseCreateTablesAndViews != 1)
                {
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                        "Table name start with OA_ is prohibited!",
                        "MelroRo", "",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            try
            {
                // All DDL of one save shares this transaction, so a failure in any later step
                // undoes table, key and index changes together.
                oTrans = DBConnection.BeginTransaction();
                // Columns are saved first so that foreign keys and indexes created afterwards can
                // refer to them; on failure the Field descriptions page is brought forward.
                if (!SaveTableInfo())
                {
                    oTrans.Rollback();
                    tabControl1.SelectedIndex = 0;
                    return;
                }
                // A key failure leaves the page as is; CheckReferences has already switched to the
                // References page when the cause is a missing value.
                if (!SaveFKInfo())
                {
                    oTrans.Rollback();
                    return;
                }
                // On an index failure the Indexes page is brought forward.
                if (!SaveIndexInfo())
                {
                    oTrans.Rollback();
                    tabControl1.SelectedIndex = 2;
                    return;
                }

                // Reached only when all three steps returned true.
                oTrans.Commit();
            }
            catch (Exception ee)
            {
                // Catches exceptions thrown outside RunSQLCommand, which handles its own, such as
                // failed value conversions while building statements or a failing commit.
                MessageBox.Show(ee.ToString(), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                oTrans.Rollback();
                return;
            }

            // The form is marked as saved and clean before closing, so FormClosing does not ask
            // about losing changes and reports a successful save.
            OKClicked = true;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        ///     FormTableUpdate_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTableUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes and Return saves, each only when DetectFocusOnFormControll(this)
            // returns true; the form has KeyPreview set, so it sees keys before its controls.
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // buttonOK_Click reads neither argument, so null is passed for both.
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        ///     GetFieldLength
        /// </summary>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        private int GetFieldLength(string FieldType)
        {
            // Returns the largest allowed length for a type name, or 0 when the type takes no
            // length; callers treat 0 as "length not editable".
            int i;
            // Without a type catalogue only numeric (38) and nvarchar (4000) have a maximum; every
            // other type, such as int, gives 0.
            if (DBF_DataTypes.Rows.Count == 0)
            {
                switch (FieldType)
                {
                    case "numeric":
                        return 38;
                    case "nvarchar":
                        return 4000;
                }
                return 0;
            }
            // The code treats -1 as "type not in the catalogue", giving length 0.
            i = MyDORVOTRO_Tools.FindInDataTable(DBF_DataTypes, "name", FieldType, 0, false);
            if (i == -1)
            {
                return 0;
            }
            // Decimal-style types take their maximum from the catalogue's precision column.
            if (DBF_DataTypes.Rows[i]["name"].ToString() == "monay" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "decimal" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "numeric" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "smallmonay")
            {
                return Convert.ToInt32(DBF_DataTypes.Rows[i]["precision"].ToString());
            }
            // Character types take their maximum from the catalogue's max_length column; all other
            // types give 0.
            if (DBF_DataTypes.Rows[i]["name"].ToString() == "char" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "varchar" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "nvarchar" ||
                DBF_DataTypes.Rows[i]["name"].ToString() == "nchar")
            {
                return Convert.ToInt32(DBF_DataTypes.Rows[i]["max_length"].ToString());
            }
            return 0;
        }

        /// <summary>
        ///     CreateAutoincField
        /// </summary>
        private void CreateAutoincField()
        {
            // Adds a key column only for a new table that has no columns yet: TableName + "ID",
            // int, length 0, scale 0, not null, primary key. Example: table "Orders" gets
            // "OrdersID". The values fill the first six columns of FieldDescription in order.
            if ((FieldDescription.Rows.Count == 0) && (UpdateAction == 0))
            {
                FieldDescription.Rows.Add(new object[] { TableName + "ID", "int", 0, 0, false, true });
            }
        }

        /// <summary>
        ///     textBoxTableName_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTableName_Leave(object sender, EventArgs e)
        {
            // Copies the trimmed name only after construction, then tries to add the ID column.
            if (formAlreadyActive)
            {
                TableName = textBoxTableName.Text.Trim();
            }
            CreateAutoincField();
        }

        /// <summary>
        ///     SaveTableInfo
        /// </summary>
        /// <returns></returns>
        private bool SaveTableInfo()
        {
            // A new table is created from scratch; an existing one is changed in place.
            if (UpdateAction == 0)
            {
                return CreateTable();
            }
            return AlterTable();
        }

        #endregion

        #region methods

        /// <summary>
        ///     AlterTable
        /// </summary>
        /// <returns></returns>
        private bool AlterTable()
        {
            // Works in three phases: rename the table, drop columns no row claims any more, then
            // add, rename or alter each edited column. Any failed statement stops at once with
            // false so the caller can roll back.
            int i;
            int j;
            string strCommand;

            // The rename runs first because every later statement uses the new TableName.
            if (OldTabelName != TableName)
            {
                strCommand = "sp_RENAME '" + OldTabelName + "' , '" + TableName + "' ";
                if (!RunSQLCommand(strCommand, DBConnection))
                {
                    return false;
                }
            }

            // A database column is dropped when no edited row names it as its Source Column Name.
            // A renamed row still carries its old source name, so its old column survives this
            // loop and is handled by the rename path below.
            for (j = 0; j < DBDataTable.Rows.Count; j++)
            {
                i = MyDORVOTRO_Tools.FindInDataTable(FieldDescription, "Source Column Name",
                    DBDataTable.Rows[j]["COLUMN_NAME"].ToString(), 0, false);
                if (i == -1)
                {
                    if (!RunSQLCommand("ALTER TABLE [" + TableName + "] DROP COLUMN [" +
                                       DBDataTable.Rows[j]["COLUMN_NAME"].ToString() + "]", DBConnection))
                    {
                        return false;
                    }
                }
            }

            for (i = 0; i < FieldDescription.Rows.Count; i++)
            {
                // Rows without a source are new columns; IsCreate true puts any default value
                // inline in the ADD.
                if (FieldDescription.Rows[i]["Source Column Name"].ToString() == "")
                {
                    strCommand = "ALTER TABLE [" + TableName + "] ADD " + AddColumnDescrition(i, true);
                    if (!RunSQLCommand(strCommand, DBConnection))
                    {
                        return false;
                    }
                }
                else
                {
                    // A changed name is done as add, copy, drop. Example: source "Qty" edited to
                    // "Quantity" runs ADD [Quantity] ..., then UPDATE [table] SET [Quantity] =
                    // [Qty], then DROP COLUMN [Qty]. The default value is not part of this ADD.
                    if (FieldDescription.Rows[i]["Column name"].ToString() !=
                        FieldDescription.Rows[i]["Source Column Name"].ToString())
                    {
                        strCommand = "ALTER TABLE [" + TableName + "] ADD " + AddColumnDescrition(i, false);
                        if (!RunSQLCommand(strCommand, DBConnection))
                        {
                            return false;
                        }
                        strCommand = "UPDATE [" + TableName + "] SET [" + FieldDescription.Rows[i]["Column name"] +
                                     "] = [" + FieldDescription.Rows[i]["Source Column Name"] + "] ";
                        if (!RunSQLCommand(strCommand, DBConnection))
                        {
                            return false;
                        }
                        strCommand = "ALTER TABLE [" + TableName + "] DROP COLUMN [" +
                                     FieldDescription.Rows[i]["Source Column Name"] + "]";
                        if (!RunSQLCommand(strCommand, DBConnection))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With the name unchanged, a difference in type, length, scale,
                        // nullability or primary key flag triggers one ALTER COLUMN built from the
                        // edited values.
                        if ((FieldDescription.Rows[i]["Data type"].ToString() !=
                             FieldDescription.Rows[i]["Source Data Type"].ToString()) ||
                            (Convert.ToInt32(FieldDescription.Rows[i]["Length"].ToString()) !=
                             Convert.ToInt32(FieldDescription.Rows[i]["Source Length"].ToString())) ||
                            (Convert.ToInt32(FieldDescription.Rows[i]["Scale"].ToString()) !=
                             Convert.ToInt32(FieldDescription.Rows[i]["Source Scale"].ToString())) ||
                            (Convert.ToBoolean(FieldDescription.Rows[i]["Allow null"].ToString()) !=
                             Convert.ToBoolean(FieldDescription.Rows[i]["Source Allow Nulls"].ToString())) ||
                            (Convert.ToBoolean(FieldDescription.Rows[i]["Primary key"].ToString()) !=
                             Convert.ToBoolean(FieldDescription.Rows[i]["Source Primary Key"].ToString())))
                        {
                            strCommand = "ALTER TABLE [" + TableName + "] ALTER COLUMN  " + AddColumnDescrition(i, false);
                            if (!RunSQLCommand(strCommand, DBConnection))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // The default value is compared only here, that is when none of the
                            // structural values differ.
                            if (FieldDescription.Rows[i]["Default value"].ToString() !=
                                FieldDescription.Rows[i]["Source Default value"].ToString())
                            {
                                // An old default is removed first: the batch looks up the
                                // constraint name in sys.default_constraints by table and column
                                // id and drops it through EXEC, because the name is only known at
                                // run time.
                                if (FieldDescription.Rows[i]["Source Default value"].ToString() != "")
                                {
                                    strCommand = "DECLARE @ConstraintName nvarchar(200) " +
                                                 "SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS " +
                                                 "WHERE PARENT_OBJECT_ID = OBJECT_ID('" + TableName.Trim() + "') " +
                                                 "AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns " +
                                                 "WHERE NAME = N'" + FieldDescription.Rows[i]["Column name"] +
                                                 "' AND object_id = OBJECT_ID(N'" + TableName.Trim() + "')) " +
                                                 "IF @ConstraintName IS NOT NULL " + "EXEC('ALTER TABLE " +
                                                 TableName.Trim() + " DROP CONSTRAINT ' + @ConstraintName) ";

                                    if (!RunSQLCommand(strCommand, DBConnection))
                                    {
                                        return false;
                                    }
                                }

                                // A non-empty new default is added as DF_<table>_<column>.
                                // Example: table "Orders", column "Status", default 'N' gives ADD
                                // CONSTRAINT DF_Orders_Status DEFAULT 'N' FOR Status. The default
                                // text is inserted as typed, so string defaults need their own
                                // quotes.
                                if (FieldDescription.Rows[i]["Default value"].ToString() != "")
                                {
                                    strCommand = "ALTER TABLE [" + TableName + "] ADD CONSTRAINT " +
                                                 "DF_" + TableName.Trim() + "_" +
                                                 FieldDescription.Rows[i]["Column name"] + " DEFAULT " +
                                                 FieldDescription.Rows[i]["Default value"].ToString() + " FOR " +
                                                 FieldDescription.Rows[i]["Column name"];
                                    if (!RunSQLCommand(strCommand, DBConnection))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every row was handled without a failing statement.
            return true;
        }

        /// <summary>
        ///     RunSQLCommand
        /// </summary>
        /// <param name="CommandText"></param>
        /// <param name="DBConnection"></param>
        /// <returns></returns>
        private bool RunSQLCommand(string CommandText, SqlConnection DBConnection)
        {
            // Runs one statement inside the save transaction; SqlClient requires the pending
            // transaction to be set on each command of its connection. Any error is shown and
            // turned into false, leaving the rollback to buttonOK_Click.
            try
            {
                var cmd = new SqlCommand(CommandText, DBConnection);
                cmd.Transaction = oTrans;
                cmd.ExecuteNonQuery();


                return true;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString(), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        ///     CreateTable
        /// </summary>
        /// <returns></returns>
        private bool CreateTable()
        {
            // Creation is delegated to the helper with the text box content and the open
            // transaction.
            if (!MyMelroRo_Tools.CreateDBTable(textBoxTableName.Text, FieldDescription, DBConnection,
                oTrans))
            {
                // The helper's error text is shown and then cleared, so a later failure does not
                // show text left over from this one.
                MessageBox.Show(MyMelroRo_Tools.ErrorDescription, "DORVOTRO Accounting", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                MyMelroRo_Tools.ErrorDescription = "";
                return false;
            }

            return true;
        }

        /// <summary>
        ///     AddColumnDescrition
        /// </summary>
        /// <param name="index"></param>
        /// <param name="IsCreate"></param>
        /// <returns></returns>
        private string AddColumnDescrition(int index, bool IsCreate)
        {
            // Builds "[name] [type] (length,scale) NULL|NOT NULL [DEFAULT value]". Example: Price,
            // numeric, 18, 2, not null gives "[Price] [numeric] (18,2) NOT NULL"; a column with
            // length 0 such as "[OrdersID] [int] NOT NULL" gets no parentheses.
            string strRes = "";
            strRes = strRes + "[" + FieldDescription.Rows[index]["Column name"] + "] ";
            strRes = strRes + "[" + FieldDescription.Rows[index]["Data type"] + "] ";
            if (Convert.ToInt32(GetTableValue(index, "Length", false)) > 0)
            {
                strRes = strRes + "(" + FieldDescription.Rows[index]["Length"];
                // Scale is written only inside an existing length, and only when above 0.
                if (Convert.ToInt32(GetTableValue(index, "Scale", false)) > 0)
                {
                    strRes = strRes + "," + FieldDescription.Rows[index]["Scale"];
                }
                strRes += ")";
            }

            if (Convert.ToBoolean(GetTableValue(index, "Allow null", true)))
            {
                strRes += " NULL";
            }
            else
            {
                strRes += " NOT NULL";
            }

            // Defaults are written inline only for new columns; renamed and altered columns get no
            // default from this method.
            if (IsCreate)
            {
                if (FieldDescription.Rows[index]["Default value"].ToString() != "")
                {
                    strRes = strRes + " DEFAULT " + FieldDescription.Rows[index]["Default value"];
                }
            }
            return strRes;
        }

        /// <summary>
        ///     GetTableValue
        /// </summary>
        /// <param name="index"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private string GetTableValue(int index, string fieldName, bool IsBoolean)
        {
            // Normalises a cell for AddColumnDescrition: for booleans, empty or false gives
            // "false"; for numbers, empty, zero or negative gives "0". A non-numeric number text
            // makes Convert.ToInt32 throw.
            if (IsBoolean)
            {
                if (FieldDescription.Rows[index][fieldName].ToString() != "")
                {
                    if (Convert.ToBoolean(FieldDescription.Rows[index][fieldName].ToString()) == true)
                    {
                        return "true";
                    }
                }
                return "false";
            }
            else
            {
                if ((FieldDescription.Rows[index][fieldName].ToString() != "") &&
                    (Convert.ToInt32(FieldDescription.Rows[index][fieldName].ToString()) > 0))
                {
                    return FieldDescription.Rows[index][fieldName].ToString();
                }
                return "0";
            }
        }

        /// <summary>
        ///     SaveFKInfo
        /// </summary>
        /// <returns></returns>
        private bool SaveFKInfo()
        {
            // New tables add every key; existing tables diff against the database keys.
            if (UpdateAction == 0)
            {
                return CreateFK();
            }
            return AlterFK();
        }

        /// <summary>
        ///     CreateFK
        /// </summary>
        /// <returns></returns>
        private bool CreateFK()
        {
            // Adds one constraint per References row, stopping at the first failure; rows are not
            // passed through CheckReferences here.
            int i;
            for (i = 0; i < References.Rows.Count; i++)
            {
                if (!RunSQLCommand(ADD_CONSTRAINT(i), DBConnection))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     AlterFK
        /// </summary>
        /// <returns></returns>
        private bool AlterFK()
        {
            int i;
            int j = 0;

            // Database keys whose name no longer appears in References are dropped first, before
            // new keys are added.
            for (i = 0; i < DBF_References.Rows.Count; i++)
            {
                j = MyDORVOTRO_Tools.FindInDataTable(References, "Key name", DBF_References.Rows[i]["ForeignKey"].ToString(),
                        0, false);
                if (j == -1)
                {
                    if (!RunSQLCommand(DROP_CONSTRAINT(i, DBF_References.Rows[i]["ForeignKey"].ToString()),
                        DBConnection))
                    {
                        return false;
                    }
                }
            }
            // Each row is checked for required values, then added when its key name is new, or
            // dropped and re-added when its related column differs from the database. A row with a
            // known name and unchanged column is left as it is.
            for (i = 0; i < References.Rows.Count; i++)
            {
                if (!CheckReferences(i))
                {
                    return false;
                }

                j = MyDORVOTRO_Tools.FindInDataTable(DBF_References, "ForeignKey", References.Rows[i]["Key name"].ToString(),
                        0, false);
                if (j == -1)
                {
                    if (!RunSQLCommand(ADD_CONSTRAINT(i), DBConnection))
                    {
                        return false;
                    }
                }
                else
                {
                    if (DBF_References.Rows[j]["ReferenceColumnName"].ToString() !=
                        References.Rows[i]["Related column"].ToString())
                    {
                        if (!RunSQLCommand(DROP_CONSTRAINT(i, References.Rows[i]["Key name"].ToString()), DBConnection))
                        {
                            return false;
                        }
                        if (!RunSQLCommand(ADD_CONSTRAINT(i), DBConnection))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     CheckReferences
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CheckReferences(int index)
        {
            // Key name, Related table and Related column are all required; the References page is
            // shown and the message gives the 1-based row number.
            if ((References.Rows[index]["Key name"].ToString() == "") || (References.Rows[index]["Related table"].ToString() == "") ||
                (References.Rows[index]["Related column"].ToString() == ""))
            {
                tabControl1.SelectedIndex = 1;
                MessageBox.Show("[Related table].[Key name] and [Related column] value reqiured!\r\n  row: " + (index + 1),
                    "Biuld references.");
                return false;
            }
            return true;
        }

        /// <summary>
        ///     ADD_CONSTRAINT
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        private string ADD_CONSTRAINT(int Index)
        {
            // Builds a foreign key on the related column of this table. No referenced column is
            // named, so SQL Server ties it to the related table's primary key. Example: ALTER
            // TABLE [Orders] ADD CONSTRAINT [FK_Orders_Customer] FOREIGN KEY([CustomerID])
            // REFERENCES [Customer ].
            return "ALTER TABLE [" + TableName + "] " + "ADD CONSTRAINT " + "[" +
                   References.Rows[Index]["Key name"].ToString() + "] " + "FOREIGN KEY([" +
                   References.Rows[Index]["Related column"].ToString() + "]) " + "REFERENCES [" +
                   References.Rows[Index]["Related table"].ToString() + " ] ";
        }

        /// <summary>
        ///     DROP_CONSTRAINT
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="CONSTRAINT_NAME"></param>
        /// <returns></returns>
        private string DROP_CONSTRAINT(int Index, string CONSTRAINT_NAME)
        {
            // Only the constraint name and TableName go into the statement.
            return "ALTER TABLE [" + TableName + "] " + "DROP CONSTRAINT " + "[" + CONSTRAINT_NAME + " ] ";
        }

        #endregion


        /// <summary>
        ///     dataTreeGridView2_AfterUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_AfterUpdate(object sender, AfterUpdateArgs e)
        {
        }

        /// <summary>
        ///     SaveIndexInfo
        /// </summary>
        /// <returns></returns>
        private bool SaveIndexInfo()
        {
            // New tables create every index; existing tables diff against the snapshot in
            // IndexesClone.
            if (UpdateAction == 0)
            {
                return CreateIndex();
            }
            return AlterIndex();
        }

        /// <summary>
        ///     CreateIndex
        /// </summary>
        /// <returns></returns>
        private bool CreateIndex()
        {
            // Each index row is validated before its CREATE INDEX runs; the first failure stops
            // the loop.
            int i;
            for (i = 0; i < Indexes.Rows.Count; i++)
            {
                if (!CheckIndexes(i))
                {
                    return false;
                }

                if (!RunSQLCommand(ADD_INDEX(i), DBConnection))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     AlterIndex
        /// </summary>
        /// <returns></returns>
        private bool AlterIndex()
        {
            int i;
            int j = 0;

            // Indexes present in the snapshot but missing from Indexes by name are dropped first.
            for (i = 0; i < IndexesClone.Rows.Count; i++)
            {
                j = MyDORVOTRO_Tools.FindInDataTable(Indexes, "Index name",
                        IndexesClone.Rows[i]["Index name"].ToString(), 0, false);
                if (j == -1)
                {
                    if (!RunSQLCommand(DROP_INDEX(i, IndexesClone.Rows[i]["Index name"].ToString()), DBConnection))
                    {
                        return false;
                    }
                }
            }
            // New names are created; names found in the snapshot are rebuilt by drop and create
            // when Unique or Columns differ as text, and left alone otherwise.
            for (i = 0; i < Indexes.Rows.Count; i++)
            {
                if (!CheckIndexes(i))
                {
                    return false;
                }

                j = MyDORVOTRO_Tools.FindInDataTable(IndexesClone, "Index name", Indexes.Rows[i]["Index name"].ToString(), 0,
                        false);
                if (j == -1)
                {
                    if (!RunSQLCommand(ADD_INDEX(i), DBConnection))
                    {
                        return false;
                    }
                }
                else
                {
                    if ((IndexesClone.Rows[j]["Unique"].ToString() != Indexes.Rows[i]["Unique"].ToString()) ||
                        (IndexesClone.Rows[j]["Columns"].ToString() != Indexes.Rows[i]["Columns"].ToString()))
                    {
                        if (!RunSQLCommand(DROP_INDEX(i, Indexes.Rows[i]["Index name"].ToString()), DBConnection))
                        {
                            return false;
                        }
                        if (!RunSQLCommand(ADD_INDEX(i), DBConnection))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     CheckIndexes
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CheckIndexes(int index)
        {
            // Index name and Columns are required; the Indexes page is shown and the message gives
            // the 1-based row number.
            if (Indexes.Rows[index]["Index name"].ToString() == "" || Indexes.Rows[index]["Columns"].ToString() == "")
            {
                tabControl1.SelectedIndex = 2;
                MessageBox.Show("[Indexes name] and [Columns] value reqiured!\r\n  row: " + (index + 1),
                    "Biuld indexes.");
                return false;
            }
            return true;
        }

        /// <summary>
        ///     ADD_INDEX
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string ADD_INDEX(int index)
        {
            // Unique is matched against the text "True" of the stored boolean. Example:
            // IndxOrders1, unique, columns "CustomerID, OrderDate" gives CREATE UNIQUE INDEX
            // IndxOrders1 ON Orders (CustomerID, OrderDate). The Columns text is inserted as
            // stored.
            string strUnique = "";
            if (Indexes.Rows[index]["Unique"].ToString() == "True")
            {
                strUnique = "UNIQUE";
            }
            return "CREATE " + strUnique + " INDEX " + Indexes.Rows[index]["Index name"] + " ON " + TableName.Trim() +
                   " (" + Indexes.Rows[index]["Columns"] + ")";
        }

        /// <summary>
        ///     DROP_INDEX
        /// </summary>
        /// <param name="index"></param>
        /// <param name="CONSTRAINT_NAME"></param>
        /// <returns></returns>
        private string DROP_INDEX(int index, string CONSTRAINT_NAME)
        {
            // Uses the table.index form of DROP INDEX with the trimmed table name.
            return "DROP INDEX " + TableName.Trim() + "." + CONSTRAINT_NAME;
        }

        /// <summary>
        ///     dataTreeGridView2_BeforeStartUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            // When a reference's related column is renamed, the FieldDescription column with the
            // old name gets the new one, keeping the key column and the table column in step;
            // AcceptChanges leaves the row unmodified in the DataTable.
            if (e.ColumnName == "Related column")
            {
                int intRow = MyDORVOTRO_Tools.FindInDataTable(FieldDescription, "Column name", e.OldValue, 0, false);
                if (intRow >= 0)
                {
                    FieldDescription.Rows[intRow]["Column name"] = e.NewValue;
                    FieldDescription.AcceptChanges();
                }
            }
        }

        /// <summary>
        ///     toolStripButtonImport_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Opens the grid's import dialog; confirming it raises ImporFormOKClick, handled
            // below.
            dataTreeGridView1.ShowFormImport(ExportFileName, false, false, true, false);
        }

        /// <summary>
        ///     dataTreeGridView1_ImporFormOKClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Reads the chosen file into a DataSet, then merges it into the three tables. A read
            // failure shows the importer's error text; a merge failure shows the errors collected
            // in ActiveDatabase through ErrorAdd.
            Cursor.Current = Cursors.WaitCursor;
            var ImportDataSet = new DataSet();
            var imd = new ImportData();

            bool blnImportDataResult = true;
            bool blnListResult = true;

            blnImportDataResult = imd.ImportDataSet(MyDORVOTRO_Interface, ref ImportDataSet, dataTreeGridView1.ImportType,
                dataTreeGridView1.ImportFilePathAndName, true, false);
            if (blnImportDataResult)
            {
                // The merge runs only when the file was read.
                blnListResult = ListImportData(ActiveDatabase, ImportDataSet, e.InsertImportedRecords);
            }
            // The cursor is reset before any message box appears.
            Cursor.Current = Cursors.Default;

            if (!blnImportDataResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!",
                    imd.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "",
                    "Import", "VELVETRO");
                return;
            }
            if (!blnListResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage( MyDORVOTRO_Interface,ActiveDatabase, "JaldaDor", true);
            }
        }

        /// <summary>
        ///     ListImportData
        /// </summary>
        /// <param name="pActiveDatabase"></param>
        /// <param name="ImportedDataSet"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <returns></returns>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet,
            bool InsertImportedRecords)
        {
            // Merges an imported three-table DataSet into FieldDescription, References and Indexes
            // after checking its shape. A file with no rows in any table returns true and changes
            // nothing.
            int i;
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }
            int intResultsDataSetTablesTotalRecordsInitial = ImportedDataSet.Tables[0].Rows.Count +
                                                             ImportedDataSet.Tables[1].Rows.Count +
                                                             ImportedDataSet.Tables[2].Rows.Count;
            if (intResultsDataSetTablesTotalRecordsInitial == 0)
            {
                return true;
            }
            bool Res = true;

            // For a new table the three tables are replaced by the imported rows.
            if (UpdateAction == 0)
            {
                FieldDescription.Clear();
                References.Clear();
                Indexes.Clear();
                for (i = 0; i < ImportedDataSet.Tables[0].Rows.Count; i++)
                {
                    if (i == 0)
                    {
                        // The table name comes from the first column's name with every "ID"
                        // removed. Example: "OrdersID" gives "Orders".
                        TableName = ImportedDataSet.Tables[0].Rows[0]["Column name"].ToString().Replace("ID", "");
                        textBoxTableName.Text = TableName;
                    }
                    DataRow dr = FieldDescription.NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[0], i, dr);
                    // Source values are cleared so the rows carry no database origin and are saved
                    // as new columns.
                    dr["Source Column Name"] = null;
                    dr["Source Data Type"] =null;
                    dr["Source Length"] = 0;
                    dr["Source Scale"] = 0;
                    dr["Source Allow Nulls"] = false;
                    dr["Source Primary Key"] = false;
                    dr["Source Default value"] = null;
                    FieldDescription.Rows.Add(dr);

                }

                for (i = 0; i < ImportedDataSet.Tables[1].Rows.Count; i++)
                {
                    DataRow dr = References.NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[1], i, dr);
                    References.Rows.Add(dr);
                }

                for (i = 0; i < ImportedDataSet.Tables[2].Rows.Count; i++)
                {
                    DataRow dr = Indexes.NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[2], i, dr);
                    Indexes.Rows.Add(dr);
                }
            }
            else
            {
                //field description
                for (i = 0; i < ImportedDataSet.Tables[0].Rows.Count; i++)
                {
                    // For an existing table, imported columns are matched to rows by column name.
                    int j = MyDORVOTRO_Tools.FindInDataTable(FieldDescription, "Column Name",
                        ImportedDataSet.Tables[0].Rows[i]["Column name"].ToString(), 0, false);

                    if (j != -1)
                    {
                        // A matching row gets the imported values but keeps its Source values, so
                        // AlterTable later sees the difference and alters that column.
                        DataRow dr = FieldDescription.Rows[j];
                        dr["Column Name"] = ImportedDataSet.Tables[0].Rows[i]["Column Name"];
                        dr["Data Type"] = ImportedDataSet.Tables[0].Rows[i]["Data Type"];
                        dr["Length"] = ImportedDataSet.Tables[0].Rows[i]["Length"];
                        dr["Scale"] = ImportedDataSet.Tables[0].Rows[i]["Scale"];
                        dr["Allow null"] = ImportedDataSet.Tables[0].Rows[i]["Allow null"];
                        dr["Primary Key"] = ImportedDataSet.Tables[0].Rows[i]["Primary Key"];
                        dr["Default value"] = ImportedDataSet.Tables[0].Rows[i]["Default value"];
                        FieldDescription.AcceptChanges();
                    }
                    else
                    {
                        // When the first imported column has no match, the table name is again
                        // derived from it by removing "ID".
                        if (i == 0)
                        {
                            TableName = ImportedDataSet.Tables[0].Rows[i]["Column name"].ToString().Replace("ID", "");
                            textBoxTableName.Text = TableName;
                        }

                        // Unmatched columns are appended with cleared Source values, so AlterTable
                        // adds them.
                        DataRow dr = FieldDescription.NewRow();
                        MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[0], i, dr);
                        dr["Source Column Name"] = null;
                        dr["Source Data Type"] = null;
                        dr["Source Length"] = 0;
                        dr["Source Scale"] = 0;
                        dr["Source Allow Nulls"] = false;
                        dr["Source Primary Key"] = false;
                        dr["Source Default value"] = null;
                        FieldDescription.Rows.Add(dr);

                    }
                }

                // Imported keys are appended only when their key name is not present; existing
                // keys keep their current values.
                for (i = 0; i < ImportedDataSet.Tables[1].Rows.Count; i++)
                {
                    int j = MyDORVOTRO_Tools.FindInDataTable(References, "Key Name",
                        ImportedDataSet.Tables[1].Rows[i]["Key name"].ToString(), 0, false);
                    if (j == -1)
                    {
                        DataRow dr = References.NewRow();
                        MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[1], i, dr);
                        References.Rows.Add(dr);
                    }

                }

                // Imported indexes are appended only when their name is not present; existing ones
                // are left unchanged.
                for (i = 0; i < ImportedDataSet.Tables[2].Rows.Count; i++)
                {
                    int j = MyDORVOTRO_Tools.FindInDataTable(Indexes, "Index Name",
                        ImportedDataSet.Tables[2].Rows[i]["Index name"].ToString(), 0, false);
                    if (j == -1)
                    {
                        DataRow dr = Indexes.NewRow();
                        MyDORVOTRO_Tools.CopyDataTableRow(ImportedDataSet.Tables[2], i, dr);
                        Indexes.Rows.Add(dr);
                    }

                }
            }


            // Refreshing asks each grid's BeforeRefreshGrid handler for its table, so the grids
            // show the merged rows.
            dataTreeGridView1.RefreshGrid();
            dataTreeGridView2.RefreshGrid();
            dataTreeGridView3.RefreshGrid();
            return Res;
        }

        /// <summary>
        ///     CheckImportDataSetColumns
        /// </summary>
        /// <param name="ImportedResultsDataSet"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <returns></returns>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            // The file must hold exactly as many tables as ColumnNamesForImport has lists, three;
            // otherwise an error is recorded in ActiveDatabase and the import stops.
            int i;
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0,
                    "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" +
                    ColumnNamesForImport.Length + "].",
                    MyDORVOTRO_Interface.GetInterfaceErrorDescription(1),
                    "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Each table is checked against the list with the same position.
            for (i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i,
                    ColumnNamesForImport))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     CheckImportDataTableColumns
        /// </summary>
        /// <param name="ImportedResultsDataTable"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="pTableNumber"></param>
        /// <param name="ColumnNamesForImport"></param>
        /// <returns></returns>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords,
            int pTableNumber, string[] ColumnNamesForImport
            )
        {
            // Every listed name must exist in the imported table; extra columns are allowed. The
            // first missing column stops the check with an error naming it and the full list.
            string[] st = ColumnNamesForImport[pTableNumber].Split(',');
            for (int i = 0; i < st.Length; i++)
            {
                if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportedResultsDataTable, st[i]))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Column</T> :" + st[i] + "\r\n" +
                                                      "<T>Following columns have to be in import file:</T> " +
                                                      ColumnNamesForImport[pTableNumber],
                        "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckImportDataTableColumns",
                        "", 0);

                    return false;
                }
            }
            return true;
        }


        /// <summary>
        ///     dataTreeGridView1_BeforeRefreshGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Hands the grid the form's current table, so a refresh shows rows changed outside the
            // grid, such as by import.
            e.pDatatable = FieldDescription;
        }

        /// <summary>
        ///     dataTreeGridView2_BeforeRefreshGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Supplies References as the second grid's current data on refresh.
            e.pDatatable = References;
        }

        /// <summary>
        ///     dataTreeGridView3_BeforeRefreshGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView3_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Supplies Indexes as the third grid's current data on refresh.
            e.pDatatable = Indexes;
        }


        /// <summary>
        ///     dataTreeGridView1_BeforeStartExport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancels the grid's own export and writes all three tables instead, as copies in a
            // DataSet named "Tables". The same ColumnNamesForImport list is passed, so the written
            // file has the layout that import checks for.
            e.Cancel = true;
            var EDClass = new ExportData();
            var ResultsDataSet = new DataSet("Tables");
            ResultsDataSet.Tables.Add(FieldDescription.Copy());
            ResultsDataSet.Tables.Add(References.Copy());
            ResultsDataSet.Tables.Add(Indexes.Copy());

            if (!EDClass.ExportDataSet(MyDORVOTRO_Interface, ResultsDataSet, e.ExportType, e.ExportFilePathAndName,
                ColumnNamesForImport, true, false, true, false, "", "", GetType().Namespace))
            {
                // On failure the errors collected in ActiveDatabase are shown.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                    ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // The suggested export file name is the table name as typed.
            e.ExportFileName = textBoxTableName.Text;
        }

        private void FormTableUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops references to all tables, disposes the helper objects and the three grids, and
            // forces a garbage collection only when EnableLaunchGCC is "1".
            DBDataTable = null;
            DBF_PK = null;
            DBF_References = null;
            DBF_Indexes = null;
            DBF_DataTypes = null;
            DBF_DataTable = null;

            FieldDescription = null;
            FieldDescriptionFieldDescription = null;
            References = null;
            ReferencesFieldDescription = null;
            Indexes = null;
            IndexesClone = null;
            IndexesFieldDescription = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyMelroRo_Tools.Dispose();

            dataTreeGridView1.Dispose();
            dataTreeGridView2.Dispose();
            dataTreeGridView3.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        ///     dataTreeGridView1_BeforeInsert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {


            // No row can be added to the field grid until a table name is entered; CheckFields
            // also marks the name box.
            if (!CheckFields())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///     dataTreeGridView2_BeforeInsert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_BeforeInsert(object sender, BeforeInsertArgs e)
        {

            // Adding a reference row needs a table name, because generated key names include it.
            if (!CheckFields())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///     dataTreeGridView3_BeforeInsert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView3_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Adding an index row needs a table name, because generated index names include it.
            if (!CheckFields())
            {
                e.Cancel = true;
            }
        }

        #region Form controll

        /// <summary>
        ///     toolStripButtonAddNewRecord_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAddNewRecord_Click_1(object sender, EventArgs e)
        {
            // Toolbar buttons on each page forward to their grid's insert, edit, delete, find,
            // style and export commands.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        ///     toolStripButtonUpdate_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonUpdate_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        ///     toolStripButtonDeleteRecord_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonDeleteRecord_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        ///     toolStripButtonFined_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFined_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        ///     toolStripButtonStyle_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonStyle_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        ///     toolStripButtonExport_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonExport_Click_1(object sender, EventArgs e)
        {
            // A warning is shown whenever an interface language abbreviation is set; the export
            // dialog opens either way.
            if (MyDORVOTRO_Interface.LanguageAbreviation != "")
            {
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                    "In case using exported data for further import, set interface language as Original!",
                    "MelroRo", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        ///     toolStripButton1_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            // References page buttons act on the second grid.
            dataTreeGridView2.InsertNewRecord();
        }

        /// <summary>
        ///     toolStripButton2_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        /// <summary>
        ///     toolStripButton3_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.DeleteMarkedRecords();
        }

        /// <summary>
        ///     toolStripButton7_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton7_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        /// <summary>
        ///     toolStripButton8_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton8_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
        }

        /// <summary>
        ///     toolStripButton9_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton9_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }

        /// <summary>
        ///     toolStripButton4_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton4_Click_1(object sender, EventArgs e)
        {
            // Indexes page buttons act on the third grid.
            dataTreeGridView3.InsertNewRecord();
        }

        /// <summary>
        ///     toolStripButton5_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView3.StartEditing();
        }

        /// <summary>
        ///     toolStripButton6_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton6_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView3.DeleteMarkedRecords();
        }

        /// <summary>
        ///     toolStripButton10_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton10_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormFind();
        }

        /// <summary>
        ///     toolStripButton11_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton11_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormStyle();
        }

        /// <summary>
        ///     toolStripButton12_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton12_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView3.ShowFormExport("");
        }

        /// <summary>
        ///     buttonClose_Click_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            // Closing goes through FormClosing, which asks about unsaved changes.
            Close();
        }

        /// <summary>
        ///     dataTreeGridView1_ComboBoxButtonClick_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_ComboBoxButtonClick_1(object sender, ComboBoxButtonEventArgs e)
        {
            // Items are cleared on every open; with no type catalogue a built-in list of common
            // SQL Server types is offered, otherwise the catalogue's type names.
            e.CellComboBox.Items.Clear();
            if (DBF_DataTypes.Rows.Count == 0)
            {
                e.CellComboBox.Items.Add("smallint");
                e.CellComboBox.Items.Add("int");
                e.CellComboBox.Items.Add("real");
                e.CellComboBox.Items.Add("float");
                e.CellComboBox.Items.Add("money");
                e.CellComboBox.Items.Add("bit");
                e.CellComboBox.Items.Add("tinyint");
                e.CellComboBox.Items.Add("bigint");
                e.CellComboBox.Items.Add("uniqueidentifier");
                e.CellComboBox.Items.Add("varbinary");
                e.CellComboBox.Items.Add("binary");
                e.CellComboBox.Items.Add("image");
                e.CellComboBox.Items.Add("nvarchar");
                e.CellComboBox.Items.Add("nchar");
                e.CellComboBox.Items.Add("ntext");
                e.CellComboBox.Items.Add("numeric");
                e.CellComboBox.Items.Add("datetime");
            }
            for (int i = 0; i < DBF_DataTypes.Rows.Count; i++)
            {
                e.CellComboBox.Items.Add(DBF_DataTypes.Rows[i]["name"]);
            }
        }

        /// <summary>
        ///     dataTreeGridView1_AfterInsert_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterInsert_1(object sender, AfterInsertArgs e)
        {
            // A new column defaults to nvarchar with length 50 and nulls allowed.
            FieldDescription.Rows[e.RowIndex]["Data type"] = "nvarchar";
            FieldDescription.Rows[e.RowIndex]["Length"] = 50;
            FieldDescription.Rows[e.RowIndex]["Allow null"] = true;
        }

        /// <summary>
        ///     dataTreeGridView1_AfterUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterUpdate_1(object sender, AfterUpdateArgs e)
        {
            // After an edit, column names are trimmed; after a type change, a length of 0 or above
            // the new type's maximum is reset to that maximum and scale to 0. Example:
            // nvarchar(50) changed to int with a catalogue gives length 0, so the column is
            // written without parentheses; int changed to nvarchar goes from 0 to the nvarchar
            // maximum.
            string strDataType = "";
            switch (e.ColumnName)
            {
                case "Column name":
                    FieldDescription.Rows[e.RowIndex]["Column name"] =
                        FieldDescription.Rows[e.RowIndex]["Column name"].ToString().Trim();
                    break;

                case "Data type":
                    strDataType = FieldDescription.Rows[e.RowIndex]["Data type"].ToString();
                    if (Convert.ToInt32(FieldDescription.Rows[e.RowIndex]["Length"].ToString()) >
                        GetFieldLength(strDataType) ||
                        Convert.ToInt32(FieldDescription.Rows[e.RowIndex]["Length"].ToString()) == 0)
                    {
                        FieldDescription.Rows[e.RowIndex]["Length"] = GetFieldLength(strDataType);
                        FieldDescription.Rows[e.RowIndex]["Scale"] = 0;
                        FieldDescription.AcceptChanges();
                    }
                    break;
            }
        }

        /// <summary>
        ///     dataTreeGridView1_BeforeStartUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeStartUpdate_1(object sender, BeforeStartUpdateArgs e)
        {
            // Validates a value before the grid accepts it; setting e.Cancel rejects it, and any
            // exception, such as non-numeric text for Length or Scale, also rejects it.
            string strDataType = "";
            int FunRes = -1;
            try
            {
                switch (e.ColumnName)
                {
                    case "Column name":
                        // Column names must be unique; the row being edited is left out of the
                        // search and the message gives the other row's 1-based number.
                        FunRes = MyDORVOTRO_Tools.FindInDataTableExceptOne(FieldDescription, "Column name",
                            e.NewValue, e.RowIndex);
                        if (FunRes >= 0)
                        {
                            int ii = FunRes + 1;
                            MessageBox.Show(
                                "Column name: " + e.NewValue + " already exists!" + "\r\n" +
                                " Record number:" + ii, "Check dublication.");
                            e.Cancel = true;
                        }
                        break;

                    case "Length":
                        strDataType = FieldDescription.Rows[e.RowIndex]["Data type"].ToString();
                        // A length above the type's maximum is refused; types whose maximum is 0
                        // refuse any positive length.
                        if (Convert.ToInt32(e.NewValue) > GetFieldLength(strDataType))
                        {
                            MessageBox.Show(
                                "Column Type: " + strDataType + "\r\n" + " Maxi size is " +
                                GetFieldLength(strDataType), "Size Limitation");
                            e.Cancel = true;
                        }
                        break;

                    case "Scale":
                        // Scale may not exceed the current length.
                        if (Convert.ToInt32(e.NewValue) >
                            Convert.ToInt32(FieldDescription.Rows[e.RowIndex]["Length"].ToString()))
                        {
                            MessageBox.Show(
                                "Scale:" + e.NewValue + " is more than length: " +
                                FieldDescription.Rows[e.RowIndex]["Length"].ToString(), "Size Limitation");
                            e.Cancel = true;
                        }
                        break;

                    case "Primary key":
                        // Only one row may have Primary key set; setting it on a second row is
                        // refused.
                        if (Convert.ToBoolean(e.NewValue))
                        {
                            FunRes = MyDORVOTRO_Tools.FindInDataTableExceptOne(FieldDescription, "Primary key",
                                e.NewValue, e.RowIndex);
                            if (FunRes >= 0)
                            {
                                int ii = FunRes + 1;
                                MessageBox.Show(
                                    "Primary key already exists!" + "\r\n" + " Record number :" +
                                    ii, "Check dublication.");
                                e.Cancel = true;
                            }
                        }
                        break;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///     dataTreeGridView1_BeforeUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeUpdate_1(object sender, BeforeUpdateArgs e)
        {
            // Decides which cells may be edited: source names never, Length only for types with a
            // maximum above 0, Scale only for numeric.
            string strDataType = "";

            switch (e.ColumnName)
            {
                case "Source Column Name":
                    e.Cancel = true;
                    break;

                case "Length":
                    strDataType = FieldDescription.Rows[e.RowIndex]["Data type"].ToString();
                    if (GetFieldLength(strDataType) == 0)
                    {
                        e.Cancel = true;
                    }
                    break;

                case "Scale":
                    strDataType = FieldDescription.Rows[e.RowIndex]["Data type"].ToString();
                    if (strDataType != "numeric")
                    {
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        ///     textBoxTableName_Leave_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxTableName_Leave_1(object sender, EventArgs e)
        {
            // After construction the trimmed text becomes TableName; the ID column is generated
            // only for a non-empty name, so no column named just "ID" is created.
            if (formAlreadyActive)
            {
                TableName = textBoxTableName.Text.Trim();
            }
            if (TableName.Trim() != "")
            {
                CreateAutoincField();
            }
        }

        /// <summary>
        ///     FormTableUpdate_Load_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTableUpdate_Load_1(object sender, EventArgs e)
        {
            // Saved form options are applied, the dirty tracker is created after the constructor
            // has filled everything, and focus starts in the name box.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            _dirtyTracker = new ClassFormDirtyTracker(this, "");

            ActiveControl = textBoxTableName;
        }

        /// <summary>
        ///     FormTableUpdate_FormClosing_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTableUpdate_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            // Unsaved changes trigger a translated Yes/No question defaulting to No; No keeps the
            // form open and skips all later steps.
            if (_dirtyTracker.IsDirty)
            {
                DialogResult rr = MessageBox.Show(
                    this.MyVELVETRO_Tools.TranslateString("Are you sure?", typeof(DataTreeGridView).Assembly, "VELVETRO",
                        MyDORVOTRO_Interface),
                    this.MyVELVETRO_Tools.TranslateString("All changes will be lost.", typeof(DataTreeGridView).Assembly,
                        "VELVETRO", MyDORVOTRO_Interface),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (rr == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Grid layouts and form options are stored before listeners are told about the close.
            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            dataTreeGridView3.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);


            // Listeners get the current table name and whether a save was committed; Cancel and
            // Escape report false.
            OnGetFormTableUpdate(new GetFormTableUpdateEventArgs(TableName, OKClicked));


            // Cleared so a repeated FormClosing for the same close does not ask again.
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        ///     dataTreeGridView3_AfterInsert_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView3_AfterInsert_1(object sender, AfterInsertArgs e)
        {
            // Gives a new index row the first free name "Indx" + table name + n, counting n from
            // 1. Example: table Orders with IndxOrders1 already present gives IndxOrders2.
            int intRow = 1;
            bool fIndxRes = false;
            string strNewIndx = "";
            while (!fIndxRes)
            {
                strNewIndx = "Indx" + TableName.Trim() + intRow;
                if (MyDORVOTRO_Tools.FindInDataTable(Indexes, "Index name", strNewIndx, 0, false) >= 0)
                {
                    intRow++;
                }
                else
                {
                    fIndxRes = true;
                }
            }
            Indexes.Rows[e.RowIndex]["Index name"] = strNewIndx;
            Indexes.AcceptChanges();
        }

        /// <summary>
        ///     dataTreeGridView3_BeforeUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView3_BeforeUpdate_1(object sender, BeforeUpdateArgs e)
        {
            // Columns is never edited in place; the handler offers a picker built from the current
            // column names, seeded with the row's present value, and stores its result when
            // confirmed with OK.
            if (e.ColumnName == "Columns")
            {
                e.Cancel = true;
                var DT = new DataTable();
                int i;
                for (i = 0; i < FieldDescription.Rows.Count; i++)
                {
                    // Every column name becomes a DataTable column, so duplicate names would make
                    // Columns.Add throw; the uniqueness check in
                    // dataTreeGridView1_BeforeStartUpdate_1 prevents duplicates.
                    DT.Columns.Add((FieldDescription.Rows[i]["Column name"]).ToString());
                }
                // With no columns defined there is nothing to pick, and no dialog is shown.
                if (FieldDescription.Rows.Count == 0)
                {
                    return;
                }
                var sf = new FormSort(DT, Indexes.Rows[e.RowIndex]["Columns"].ToString(), MyDORVOTRO_Interface, "");

                sf.Owner = MyVELVETRO_Tools.GetParentForm(this);

                if (sf.ShowDialog() == DialogResult.OK)
                {
                    Indexes.Rows[e.RowIndex]["Columns"] = sf.SortResult;
                    Indexes.AcceptChanges();
                }
            }
        }


        /// <summary>
        ///     dataTreeGridView2_BeforeUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // This value is set by the Related table handler and cannot be typed.
            if (e.ColumnName == "Related table Autoincrement field")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///     dataTreeGridView2_BeforeStartUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_BeforeStartUpdate_1(object sender, BeforeStartUpdateArgs e)
        {
            // Renaming a related column renames the matching FieldDescription column, as in
            // dataTreeGridView2_BeforeStartUpdate.
            if (e.ColumnName == "Related column")
            {
                int intRow = MyDORVOTRO_Tools.FindInDataTable(FieldDescription, "Column name", e.OldValue, 0, false);
                if (intRow >= 0)
                {
                    FieldDescription.Rows[intRow]["Column name"] = e.NewValue;
                    FieldDescription.AcceptChanges();
                }
            }
            if (e.ColumnName == "Related table")
            {
                // Choosing a related table fills the rest of the row from that table's primary
                // key, read through INFORMATION_SCHEMA with the table name as a parameter.
                if (e.NewValue != "")
                {
                    SqlDataAdapter sqlDataAdapterPK;
                    var PK_Table = new DataTable();
                    try
                    {
                        sqlDataAdapterPK =
                            new SqlDataAdapter(
                                "" +
                                "SELECT column_name " +
                                "FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE " +
                                "WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 " +
                                "AND table_name = @TableName", DBConnection);
                        sqlDataAdapterPK.SelectCommand.Parameters.AddWithValue("@TableName", e.NewValue);
                        sqlDataAdapterPK.Fill(PK_Table);
                        if (PK_Table.Rows.Count > 0)
                        {
                            string strColumnName = PK_Table.Rows[0]["column_name"].ToString();
                            // When other reference rows already use the key column's name, the
                            // count plus one is appended. Example: key "CustomerID" already used
                            // once gives "CustomerID2".
                            DataRow[] arrDataRow =
                                References.Select("[Related column]='" + strColumnName.Replace("'", "''") + "'");
                            if (arrDataRow.Length > 0)
                            {
                                strColumnName = strColumnName + (arrDataRow.Length + 1);
                            }

                            References.Rows[e.RowIndex]["Related column"] = strColumnName;
                            // Key name becomes FK_<this table>_<related table>; the autoincrement
                            // field keeps the related table's own key column name.
                            References.Rows[e.RowIndex]["Key name"] = "FK_" + TableName.Trim() + "_" + e.NewValue;
                            References.Rows[e.RowIndex]["Related table Autoincrement field"] =
                                PK_Table.Rows[0]["column_name"];
                            References.AcceptChanges();
                            // When this table has no column with the related column name yet, a
                            // nullable int column that is not a primary key is added for it.
                            if (MyDORVOTRO_Tools.FindInDataTable(
                                    FieldDescription, "Column name",
                                    References.Rows[e.RowIndex]["Related column"].ToString(), 0, false) ==
                                -1)
                            {
                                FieldDescription.Rows.Add(new object[]
                                {
                                    References.Rows[e.RowIndex]["Related column"].ToString(), "int",
                                    GetFieldLength("int"), 0, true, false
                                });
                                FieldDescription.AcceptChanges();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        ///     FormTableUpdate_KeyDown_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTableUpdate_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Escape closes and Return saves, each only when DetectFocusOnFormControll(this)
            // returns true; KeyPreview lets the form see these keys first.
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        ///     dataTreeGridView2_ComboBoxButtonClick_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_ComboBoxButtonClick_1(object sender, ComboBoxButtonEventArgs e)
        {
            // Items are rebuilt on every open from column index 2 of the table list.
            e.CellComboBox.Items.Clear();
            for (int i = 0; i < DBF_DataTable.Rows.Count; i++)
            {
                e.CellComboBox.Items.Add(DBF_DataTable.Rows[i][2].ToString());
            }
        }

        /// <summary>
        ///     dataTreeGridView2_AfterUpdate_1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView2_AfterUpdate_1(object sender, AfterUpdateArgs e)
        {
        }

        #endregion
    }
}
