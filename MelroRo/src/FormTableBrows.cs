/*
 * Shows one table or view of a SQL Server or SQL Server Compact database in a DataTreeGridView and
 * lets the user browse, filter, sort, style, export and edit it. The constructor stores the
 * database and connection, builds the controls, then runs Init, which restores the saved filter
 * and sort, loads rows with RefreshGrid, builds a column description table and binds everything to
 * the grid. Later the grid raises filter, sort and refresh events; each handler updates FilterXML
 * or SORT_String, calls RefreshGrid again and hands the new DataTable back through the event
 * arguments. Menu and toolbar clicks forward to grid methods, and closing the form saves the
 * filter, sort, grid style and form options.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using MelroRo.Properties;

namespace MelroRo
{
    public partial class FormTableBrows : Form, TranslateMDI
    {
        /// <summary>
        /// Last part of the settings key for the saved filter and sort, so each table keeps
        /// separate settings for each database.
        /// </summary>
        string DBName = "";
        private DataBase ActiveDatabase;

        System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Set once in the constructor; it decides which of the two connection fields is filled.
        /// </summary>
        bool isDBCompactEdition = false;

        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;

        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// FilterXML is the form the settings and the grid keep; Filter is the WHERE text derived
        /// from it and is what RefreshGrid sends. SORT_String is used as the ORDER BY text.
        /// FilterXML and SORT_String are written back on closing.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        string TableOrViewName = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// ReadDataFromDatabase works on arrays, so this form uses one-element arrays; element 0
        /// describes TableOrViewName and receives its rows.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Replaced by every RefreshGrid call, so handlers read it only after refreshing.
        /// </summary>
        DataTable DataTable = new DataTable();
        DataTable FieldDescription = new DataTable();
        DataTable InterfaceDBFieldDescriptionTable = new DataTable();

        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public string SelectedIDs = "";
        string TableName = "";
        /// <summary>
        /// When true, the first reads return no rows and the Shown handler opens the filter dialog
        /// before clearing it.
        /// </summary>
        bool FirstShowFilter = false;

        /// <summary>
        /// pTableName may be left empty; the auto-increment column is then looked up on
        /// pTableOrViewName itself.
        /// </summary>
        public FormTableBrows(DataBase pActiveDatabase, string pTableOrViewName, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, string pTableName = "", bool pFirstShowFilter = false)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            TableOrViewName = pTableOrViewName;
            TableName = pTableName;
            FirstShowFilter = pFirstShowFilter;

            // Only the connection matching the edition is copied; the other field stays unset.
            if (isDBCompactEdition == true)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;

            // The wait cursor is set back to Default at the end of Init.
            Cursor.Current = Cursors.WaitCursor;
            //
            //required by Windows Form Designer
            //
            InitializeComponent();

            ShowInTaskbar = true;

            // Exceptions from Init are recorded with ErrorAdd instead of being thrown, so the form
            // is still created; the Load handler shows recorded errors.
            try
            {
                Init();
            }
            catch (Exception pException)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", pException.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                    this.Name, "", "");
            }
        }

        //===============================================
        // Name:        Init()
        //===============================================
        private void Init()
        {
            // Insert, update and delete are switched on only when programming is enabled or the
            // license value is exactly 1; the other grid features are switched on in every case.
            if (MyORIS_Tools.EnableProgramming || MyORIS_Tools.LicenseCreateTablesAndViews == 1)
            {
                dataTreeGridView1.EnableInsert = true;
                dataTreeGridView1.EnableUpdate = true;
                dataTreeGridView1.EnableDelete = true;
            }

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableRecordLog = true;

            // Overrides the 500 by 452 minimum set by the designer so the form can shrink freely.
            this.MinimumSize = new Size(0, 0);

            // The key has the form Name/Table/Database; with Name "FormTableBrows",
            // TableOrViewName " Orders " and DBName "Shop" it is "FormTableBrows/Orders/Shop".
            // Init and the closing handler must build the same key.
            FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + TableOrViewName.Trim() + "/" + DBName, "",
                MyORIS_Interface, true);
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + TableOrViewName.Trim() + "/" + DBName, "", MyORIS_Interface, true);

            // With the designer title and table "Orders" the caption becomes "Table brows [ Orders
            // ]".
            this.Text = this.Text.Trim() + " [ " + TableOrViewName.Trim() + " ]";

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = TableOrViewName;

            // The Compact connection is used when the database is Compact, or when it is not but
            // its Compact connection is open and its SQL Server connection is closed; otherwise
            // the SQL Server connection is used. The same test appears again before SetDataSourse.
            if (ActiveDatabase.isDBCompactEdition == true || (ActiveDatabase.isDBCompactEdition == false && ActiveDatabase.DBCeConnection.State == ConnectionState.Open && ActiveDatabase.DBConnection.State == ConnectionState.Closed))
            {
                MySaveDataToDatabaseForList[0].ID_FieldName = MyORIS_Tools.DBGetAutoIncColumn(TableName == "" ? TableOrViewName : TableName,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                MySaveDataToDatabaseForList[0].ID_FieldName = MyORIS_Tools.DBGetAutoIncColumn(TableName == "" ? TableOrViewName : TableName,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }

            // Must run before the loop below, because the loop reads the columns of the DataTable
            // that RefreshGrid fills.
            RefreshGrid();

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescription);

            if (DataTable != null)
            {
                foreach (DataColumn TableColumn in DataTable.Columns)
                {
                    // The auto-increment column is described with a numeric edit box and a
                    // different eighth flag; every other column gets the edit type detected from
                    // its data.
                    if (TableColumn.ColumnName == MySaveDataToDatabaseForList[0].ID_FieldName)
                    {
                        FieldDescription.Rows.Add(MySaveDataToDatabaseForList[0].ID_FieldName,
                            MySaveDataToDatabaseForList[0].ID_FieldName, MySaveDataToDatabaseForList[0].ID_FieldName, "", "", "", false, true, false, false, false,
                            (int)ColumnEditTypeENUM.NumericBox);
                    }
                    else
                    {
                        ColumnEditTypeENUM DetectStandatdColumnTypeResult =
                            MyVELVETRO_Tools.DetectStandatdColumnType(DataTable, TableColumn.ColumnName);

                        FieldDescription.Rows.Add(TableColumn.ColumnName, TableColumn.ColumnName, TableColumn.ColumnName, "", "", "", false,
                            false, false, false, false, DetectStandatdColumnTypeResult);
                    }
                }
            }

            // Binds the loaded rows, the adapter filled by ReadDataFromDatabase and the column
            // descriptions to the grid, together with the saved filter and sort and the Tools tool
            // strip.
            if (ActiveDatabase.isDBCompactEdition == true || (ActiveDatabase.isDBCompactEdition == false && ActiveDatabase.DBCeConnection.State == ConnectionState.Open && ActiveDatabase.DBConnection.State == ConnectionState.Closed))
            {
                dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, FieldDescription,
                    TableOrViewName.Trim(), TableOrViewName.Trim(), MyORIS_Interface, FilterXML, SORT_String, toolStripTools, null, null, "");
            }
            else
            {
                dataTreeGridView1.SetDataSourse(DataTable, DBConnection, ref DBSqlDataAdapter, FieldDescription,
                    TableOrViewName.Trim(), TableOrViewName.Trim(), MyORIS_Interface, FilterXML, SORT_String, toolStripTools, null, null, "");
            }

            TranslateMDIForm();

            Cursor.Current = Cursors.Default;

            // Displays any errors recorded during loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Reads the rows for element 0 of the list with the current sort and filter and stores
        /// them in DataTable; every path that reloads data goes through here.
        /// </summary>
        private void RefreshGrid()
        {
            // When the grid style for this table shows a tree with a level field, the sort is
            // passed through SortForTree before use.
            bool StyleContainsShowTreeAndLevelFieldExists = dataTreeGridView1.StyleContainsShowTreeAndLevelFieldExists(dataTreeGridView1.GetGridStyleXML(TableOrViewName.Trim(),
                                                                    MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection));

            if (StyleContainsShowTreeAndLevelFieldExists == true)
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = MyORIS_Tools.SortForTree(SORT_String);
            }
            else
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            }

            // "1=2" is never true, so the query returns the columns of the table with no rows.
            if (FirstShowFilter == true)
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = Filter;

            // On failure the error is recorded and the read is repeated with "1=2" and no ORDER
            // BY, so the grid can still receive the column structure; the result of that second
            // read is not checked.
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                                  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null,
                                                  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, null, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
            }

            // Shows errors recorded by either read.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);

            // DataTable now points at the table the read placed in element 0.
            DataTable = WorkingDataTableForList[0];
        }

        //Take strings in the active language
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        /// <summary>
        /// Restores the form options stored for this form name, then shows errors recorded earlier,
        /// such as those logged by the constructor.
        /// </summary>
        private void FormTableBrows_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
        }

        /// <summary>
        /// Closes the grid's open VELVETRO controls before saving, then writes the filter and sort
        /// under the same keys Init reads them from.
        /// </summary>
        private void FormTableBrows_FormClosing(object sender, FormClosingEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();

            MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + TableOrViewName.Trim() + "/" + DBName, FilterXML, MyORIS_Interface);

            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + TableOrViewName.Trim() + "/" + DBName, SORT_String, MyORIS_Interface);

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        /// <summary>
        /// Rebuilds the WHERE text from the new filter XML, reloads and returns the new rows to the
        /// grid through e.pDatatable. RefreshGrid sets WHERE_String again from Filter.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            MySaveDataToDatabaseForList[0].WHERE_String = Filter;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Keeps the new sort text, reloads with it and returns the new rows to the grid through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SORT_String = e.SortResult;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        //====================================================================================
        //Menu clicks
        //====================================================================================
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        //====================================================================================
        //Toolbar clicks
        //====================================================================================
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        /// <summary>
        /// Reloads with the current filter and sort and hands the result to the grid, which the
        /// grid's refresh then uses.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            RefreshGrid();
            e.pDatatable = DataTable;
        }
        /// <summary>
        /// The style is saved only when the grid reports it as new.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }
        /// <summary>
        /// A click on the main part of the split button opens its drop-down instead of running an
        /// action.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
        }

        /// <summary>
        /// Every click on a menu or tool strip, and every resize, first closes the grid's open
        /// VELVETRO controls.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }

        private void toolStripMiscellaneous_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();

        }

        private void FormTableBrows_Resize(object sender, EventArgs e)
        {
            dataTreeGridView1.CloseAllVELVETRO();
        }


        //==================================================================
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Replaces the grid's own record log: the grid's action is cancelled and FormRecordLog is
        /// opened for the current record.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            string Name_ID = "";
            if (ActiveDatabase.isDBCompactEdition == true)
            {
                // The auto-increment column is looked up on TableOrViewName here, not on TableName
                // as Init does.
                Name_ID = MyORIS_Tools.DBGetAutoIncColumn(TableOrViewName, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                Name_ID = MyORIS_Tools.DBGetAutoIncColumn(TableOrViewName, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            // Stays 0 when the table has no auto-increment column or no row is current.
            int Name_ID_Value = 0;

            if (Name_ID != "")
            {
                if (dataTreeGridView1.CurrentRowIndex >= 0)
                {
                    // Uses the grid's current row index as an index into DataTable rows and
                    // converts that row's ID cell with GetIntValue.
                    Name_ID_Value = MyORIS_Tools.GetIntValue(DataTable.Rows[dataTreeGridView1.CurrentRowIndex][Name_ID].ToString());
                }
            }

            Form MyVELVETRO_Tools_RecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", TableOrViewName, Name_ID_Value);
            // Owned by the parent form returned by GetParentForm and shown modelessly, so the
            // browse form stays usable.
            MyVELVETRO_Tools_RecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyVELVETRO_Tools_RecordLog.Show();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void groupingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }


        /// <summary>
        /// Drops the references to the data tables and disposes the tool objects and the grid after
        /// the form has closed.
        /// </summary>
        private void FormTableBrows_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            FieldDescription = null;
            InterfaceDBFieldDescriptionTable = null;
            WorkingDataTableForList = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            dataTreeGridView1.Dispose();
            // A forced garbage collection runs only when the database setting EnableLaunchGCC
            // equals "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// The flag is cleared before the filter dialog opens, so the reload after the user applies
        /// a filter uses the real WHERE text instead of "1=2".
        /// </summary>
        private void FormTableBrows_Shown(object sender, EventArgs e)
        {
            if (FirstShowFilter == true)
            {
                FirstShowFilter = false;
                dataTreeGridView1.ShowFormFilter();
            }

        }

    }
    //End class
}
//EndNameSpace
