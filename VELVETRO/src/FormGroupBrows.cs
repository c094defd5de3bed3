/*
 * Shows the grouped rows of a database view in a DataTreeGridView and rebuilds them whenever the
 * filter, sort, date/period control or grid refresh changes. The first constructor sets MDI child
 * mode and passes only a style ID, so Init reads the group definition, SQL, view name and DPCC
 * settings from the OA_Styles row itself; the second constructor receives them all directly and
 * leaves OAFormShowMode unset. Init lays out the controls, fills a four-slot read request, calls
 * RefreshGrid and binds the result to the grid. The grid's filter, sort and refresh events call
 * back into RefreshGrid, which rebuilds the grouping SELECT from GroupDataTable, Filter,
 * SORT_String and DPCC and returns the new DataTable through the event args. On closing, the
 * filter and sort are stored as settings keyed by form name, view and database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;


namespace VELVETRO
{
    public partial class FormGroupBrows : Form, TranslateMDI
    {
        /// <summary>
        /// Filter as XML from the filter dialog; Filter below is the WHERE text derived from it by
        /// GetWHERE_From_FilterXML, and this XML is saved as the CurrentFilter setting on close.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// ORDER BY text from the sort dialog, put on slot 0 by RefreshGrid and saved as the
        /// CurrentSort setting on close.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Read from column 1 of the OA_Views row (slot 1) and used to translate the title and to
        /// open FormFilter; DLLName, set by the constructors, is used for field descriptions and
        /// TranslateForm.
        /// </summary>
        private string DLL_Name = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Result of the last successful RefreshGrid (slot 0); a failed refresh leaves the previous
        /// table here, so the grid keeps the old rows.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// OA_Views field rows from slot 2, passed by ref to FormFilter.
        /// </summary>
        private DataTable FieldDescription = new DataTable();
        /// <summary>
        /// Slot 3 result, read with WHERE 1=2, which matches no row, so it carries the view's
        /// columns for FormFilter.
        /// </summary>
        private DataTable SourceDataTable = new DataTable();

        private string DBName;

        private DataTable InterfaceDBFieldDescriptionTable = new DataTable();

        public string SelectedIDs = "";

        private OA_BusinessObject.DataBase ActiveDatabase;
        private ResourceManager LocRM;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Four read requests filled by ReadDataFromDatabase into the same-index entries of
        /// WorkingDataTableForList: 0 grouped data, 1 view description and DLL, 2 view fields, 3
        /// view columns.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private string ViewName = "";
        private string DLLName = "";
        private OAFormShowModeENUM OAFormShowMode;
        private string SQL_String = "";
        private DPCCstruct DPCC = new DPCCstruct();
        public int SelectedID;
        /// <summary>
        /// Grouping definition rows that ConstructGroupSQL turns into the SELECT; built in Init for
        /// MDI mode or handed in by the second constructor.
        /// </summary>
        DataTable GroupDataTable;
        bool SQLManual;
        private string StyleName = "";
        private string GroupName = "";
        private string OA_StylesID = "";

        /// <summary>
        /// The fields must be assigned before Init runs, because Init reads OA_StylesID, DLLName
        /// and the mode to decide where the group definition comes from.
        /// </summary>
        public FormGroupBrows(string pOA_StylesID,string pDLLName,string pGroupName, OA_BusinessObject.DataBase pActiveDatabase,OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            OA_StylesID = pOA_StylesID;
            DLLName = pDLLName;
            GroupName = pGroupName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            ActiveDatabase = pActiveDatabase;
            this.InitializeComponent();
            this.ShowInTaskbar = true;
            this.OAFormShowMode = OAFormShowModeENUM.MDIChildForm;
            this.Init();
        }

        /// <summary>
        /// Every setting Init and RefreshGrid need arrives here, so Init does no OA_Styles lookup
        /// when it takes its non-MDI branch.
        /// </summary>
        public FormGroupBrows(OA_BusinessObject.DataBase pActiveDatabase, string pViewName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                              DataTable pGroupDataTable, bool pSQLManual,
                              string pSQL_String, DPCCstruct pDPCC, string pFilterXML, string pStyleName,
                              string pDLLName = "", string pGroupName = "")
        {
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ViewName = pViewName;
            this.DLLName = pDLLName;
            this.GroupDataTable = pGroupDataTable;
            this.SQLManual = pSQLManual;
            this.SQL_String = pSQL_String;
            this.StyleName = pStyleName;
            this.DPCC = pDPCC;
            this.GroupName = pGroupName;
            this.FilterXML = pFilterXML;
            this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
            this.InitializeComponent();
            this.ShowInTaskbar = true;
            this.Init();
        }

        private void Init()
        {

            // In MDI mode the group definition, SQL, view name and DPCC are all parsed from the
            // XML in the OA_Styles row selected by OA_StylesID.
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                if (GroupDataTable == null)
                {
                    GroupDataTable = new DataTable();
                }

                // Gives the table its columns before rows are added at the loop below.
                MyVELVETRO_Tools.CreateGroupDataField(ref GroupDataTable);
                DataTable ConstructGroupDataTable = new DataTable();

                // Rows[0] is read next, so a style ID with no OA_Styles row throws
                // IndexOutOfRangeException there.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Style] FROM [OA_Styles] WHERE [OA_StylesID]=" + this.OA_StylesID, ConstructGroupDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // This first parse sets ViewName, which the OA_ViewFields query below needs.
                MyVELVETRO_Tools.GroupXML_ToGroupDataTable(ConstructGroupDataTable.Rows[0][0].ToString(), ref GroupDataTable, ref SQL_String, ref SQLManual, ref StyleName, ref ViewName);

                DataTable ConstructFieldDescriptionTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Description] FROM [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + (this.ViewName ?? "").Replace("'", "''") + "')", ConstructFieldDescriptionTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                MyVELVETRO_Tools.FillGroupTypes(MyDORVOTRO_Interface);

                for (int i = 0; i < ConstructFieldDescriptionTable.Rows.Count; i++)
                {
                    string temp = MyVELVETRO_Tools.TranslateString(ConstructFieldDescriptionTable.Rows[i][0].ToString(), MyDORVOTRO_Interface, DLLName);
                    // One group row per view field: empty, translated description, empty, raw
                    // description.
                    GroupDataTable.Rows.Add(new object[] { "", temp, "", ConstructFieldDescriptionTable.Rows[i][0].ToString() });
                }
                // The same XML is parsed again after the field rows have been added, so it is
                // applied to a table that now holds them.
                MyVELVETRO_Tools.GroupXML_ToGroupDataTable(ConstructGroupDataTable.Rows[0][0].ToString(), ref GroupDataTable, ref SQL_String, ref SQLManual, ref StyleName, ref ViewName);

                OA_BusinessObject.DPCC structDPCC = new OA_BusinessObject.DPCC();
                this.DPCC = structDPCC.SetXML_ToDPCCstruct(ConstructGroupDataTable.Rows[0][0].ToString());

                this.MinimumSize = new Size(0, 0);

                // With the designer sizes (oucdpcc1 at Y 2, height 56; buttonOK at Y 388, height
                // 24) the grid goes to Y 58 with height 388-2-56+24 = 354; otherwise to Y 2 with
                // height 410; both end at 412 in a 414-high client area.
                if (this.DPCC.ShowDate || this.DPCC.ShowDiapazon)
                {
                    this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height;
                }
                else
                {
                    this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y);
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y + this.buttonOK.Height - this.oucdpcc1.Location.Y;
                    this.oucdpcc1.Hide();
                    // Fill docking overrides the location and height just set, so in MDI mode the
                    // grid takes the whole client area once the control is hidden.
                    this.dataTreeGridView1.Dock = DockStyle.Fill;
                }

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;

                ConstructGroupDataTable = null;
                ConstructFieldDescriptionTable = null;
            }
            else
            {
                // Toolbars are laid side by side: Tools at X 0+156 = 156 and Miscellaneous at
                // 156+299 = 455 with the designer widths; AutoSize is turned off so those widths
                // hold.
                this.MinimizeBox = false;

                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // Moves the period control under the toolbar (Y 0+25 = 25), so the grid below
                // starts at 25+56 = 81 with height 388-25-56+24 = 331.
                this.oucdpcc1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (this.DPCC.ShowDate || this.DPCC.ShowDiapazon)
                {
                    this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.oucdpcc1.Location.Y - this.oucdpcc1.Height + this.buttonOK.Height;
                }
                else
                {
                    this.dataTreeGridView1.Location = new Point(0, this.oucdpcc1.Location.Y);
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y + this.buttonOK.Height - this.oucdpcc1.Location.Y;
                    this.oucdpcc1.Hide();
                }

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                
            }

            // StyleName "S" with GroupName "G" becomes "S/Group/G", or "S/Group/" with no group;
            // Name gets "/G", and Name keys the form options and saved settings.
            this.StyleName = (this.StyleName += (this.GroupName == "" ? "/Group/" : "/Group/" + this.GroupName));
            this.Name = this.Name + (this.GroupName == "" ? "" : "/" + this.GroupName);

            // The control receives DPCC by ref here, before RefreshGrid reads it back from
            // oucdpcc1.MyDPCCstruct.
            this.INIT_MyDPCCstruct();
            this.oucdpcc1.SetStructToRichText();

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            
            this.MinimumSize = new Size(0, 0);
            


            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            // Slot 0's SELECT is built later in RefreshGrid; here it gets only the view name and
            // its auto-increment column, looked up on the Compact Edition or SQL Server connection
            // to match the database.
            this.MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            this.WorkingDataTableForList = new DataTable[4];

            this.MySaveDataToDatabaseForList[0].TableName = ViewName;

            if (ActiveDatabase.isDBCompactEdition)
            {
                this.MySaveDataToDatabaseForList[0].ID_FieldName = MyDORVOTRO_Tools.DBGetAutoIncColumn(ViewName, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                this.MySaveDataToDatabaseForList[0].ID_FieldName = MyDORVOTRO_Tools.DBGetAutoIncColumn(ViewName, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }

            // Quotes are doubled for the N'' literal, so a view named O'Neil becomes N'O''Neil'.
            this.MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [Description],[DLL] FROM [OA_Views] WHERE [ViewName]=N'" + ViewName.Trim().Replace("'", "''") + "'";
            this.MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT * FROM [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID]  FROM [OA_Views] WHERE [ViewName]=N'" + ViewName.Replace("'", "''") + "')";
            this.MySaveDataToDatabaseForList[3].TableName = ViewName;
            this.MySaveDataToDatabaseForList[3].WHERE_String = "1=2";

            // Default title, replaced below by "<view description> - <group name>" when slot 1
            // returns a row.
            this.Text = MyVELVETRO_Tools.TranslateString("Grouping", MyDORVOTRO_Interface, "VELVETRO");

            if (RefreshGrid())
            {
                if (this.WorkingDataTableForList[1].Rows.Count != 0)
                {
                    DLL_Name = this.WorkingDataTableForList[1].Rows[0][1].ToString();
                    this.Text = MyVELVETRO_Tools.TranslateString(this.WorkingDataTableForList[1].Rows[0][0].ToString(), MyDORVOTRO_Interface, DLL_Name) + " - " + MyVELVETRO_Tools.TranslateString(this.GroupName, MyDORVOTRO_Interface, DLL_Name);
                }
                if (this.WorkingDataTableForList[2].Rows.Count != 0)
                {
                    this.FieldDescription = this.WorkingDataTableForList[2];
                }
                // Slot 3 is taken as the filter form's source only when it was filled.
                if (this.WorkingDataTableForList[3] != null)
                {
                    this.SourceDataTable = this.WorkingDataTableForList[3];
                }
            }

            // The grid also gets the toolbars and Tools menu, and the filter and sort it starts
            // with.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, ViewName, this.StyleName, this.MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools
                , this.toolStripMiscellaneous, this.toolsToolStripMenuItem, "");

            TranslateMDIForm();

            // Reports any errors collected during Init; Load closes the form if errors remain.
            MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Hands DPCC to the period control by ref so the control and this form start from the same
        /// settings.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            this.oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref  this.DPCC);
        }

        /// <summary>
        /// Returns true when the grouped data was read; only then is DataTable replaced.
        /// </summary>
        private bool RefreshGrid()
        {
            // Serializes the control's current state first, so date or period edits made in the
            // control reach the SQL built below.
            oucdpcc1.GetXML_FromDPCCstruct();
            this.DPCC = oucdpcc1.MyDPCCstruct;
            //translate types of groups
            MyVELVETRO_Tools.FillGroupTypes(MyDORVOTRO_Interface);
            //construct SQL string from grouping for SELECT statement

            MySaveDataToDatabaseForList[0].SQL_SELECT_String = MyVELVETRO_Tools.ConstructGroupSQL(ActiveDatabase, ViewName,
                GroupDataTable, SQLManual, SQL_String, this.Filter, DPCC);
            // Slot 0's WHERE_String is not set here; it keeps whatever the filter handler or the
            // failure path last put there.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // The first argument -1 and both null arguments are passed unchanged to
            // ReadDataFromDatabase on both reads.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList
                , ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, null
                , ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, null
                , ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Logs the failure on ActiveDatabase so it is shown by the next ShowErrorMessage
                // call.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
                , Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                // The reread matches no row, so the working tables still get their columns; this
                // WHERE stays on slot 0 for later refreshes until the filter handler replaces it.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList
                    , ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, null
                    , ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, null
                    , ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                return false;
            }

            MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            this.DataTable = this.WorkingDataTableForList[0];
            return true;
        }

        public void TranslateMDIForm()
        {
            // Keeps the ResourceManager returned for the form's translated strings.
            this.LocRM = MyVELVETRO_Tools.TranslateForm(DLLName, this, this.MyDORVOTRO_Interface, null, false);
        }

        private void FormViewBrows_Load(object sender, EventArgs e)
        {
            // Restores saved form options under this.Name, which Init has already given the group
            // suffix.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);

            // Errors recorded while constructing, such as a failed data read, close the form as
            // soon as it loads.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                this.Close();
            }
        }

        /// <summary>
        /// Runs before FormClosed, so settings are written while the tool objects are still
        /// undisposed.
        /// </summary>
        private void FormViewBrows_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.dataTreeGridView1.CloseAllVELVETRO();
            // The key joins form name, view and database, for example "FormGroupBrows/G" + "/V" +
            // "/D" gives "FormGroupBrows/G/V/D".
            MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + ViewName.Trim() + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + ViewName.Trim() + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
            this.dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Puts the new WHERE on slot 0, reruns the query and returns the table through the args;
        /// on a failed read the previous table is returned.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
        }

        /// <summary>
        /// The new ORDER BY is applied by RefreshGrid; as with the filter, a failed read returns
        /// the previous table.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
        }

        /// <summary>
        /// Each toolbar button and its Tools menu item call the same grid method, so the pairs
        /// below behave alike.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowRecordLog();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form's data reload is in dataTreeGridView1_BeforeRefreshGrid, wired to the
            // grid's BeforeRefreshGrid event in the designer file.
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// buttonOK and buttonClose are hidden by Init in both branches, so these handlers run only
        /// if the buttons are shown again.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rereads with the current group SQL, filter, sort and period, then gives the grid the
        /// resulting table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            this.RefreshGrid();
            e.pDatatable = this.DataTable;
        }

        private void dataTreeGridView1_BeforeFilterShow(object sender, BeforeFilterShowArgs e)
        {
            // Cancels the grid's own filter window; FormFilter is shown instead with this view's
            // source table and field descriptions.
            e.Cancel = true;
            Form MyForm;
            if (ActiveDatabase.isDBCompactEdition)
            {
                // The filter form's settings key is StyleName + ViewName + "/" + database name, so
                // it differs per group, view and database.
                MyForm = new FormFilter(ref this.SourceDataTable, ref this.FieldDescription, ActiveDatabase.DBCeConnection, ViewName, FilterXML, this.StyleName + this.ViewName + "/" + ActiveDatabase.DatabaseName, this.DLL_Name, this.MyDORVOTRO_Interface);
            }
            else if (!ActiveDatabase.isDBCompactEdition)
            {
                MyForm = new FormFilter(ref this.SourceDataTable, ref this.FieldDescription, ActiveDatabase.DBConnection, ViewName, FilterXML, this.StyleName + this.ViewName + "/" + ActiveDatabase.DatabaseName, this.DLL_Name, this.MyDORVOTRO_Interface);
            }
            else
            {
                return;
            }

            // Owner is set from GetParentForm on this form before the dialog opens.
            MyForm.Owner = MyVELVETRO_Tools.GetParentForm(this); 

            if (MyForm.ShowDialog() == DialogResult.OK)
            {
                // On OK the XML and its WHERE text replace the form's filter and are passed back
                // through the args before the grid refreshes.
                this.FilterXML = ((FormFilter)MyForm)._FilterXML;
                this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                e.FilterXML = this.FilterXML;
                e.SQL_WHEREManual = ((FormFilter)MyForm)._SQLManual;
                e.SQL_WHERESring = this.Filter;
                this.dataTreeGridView1.RefreshGrid();
            }
        }

        /// <summary>
        /// A change in the period control refreshes the grid, whose BeforeRefreshGrid handler
        /// rereads DPCC from the control.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void FormGroupBrows_FormClosed(object sender, FormClosedEventArgs e)
        {
            // References are dropped and the tool objects disposed only after FormClosing has
            // saved the settings that use them.
            this.DataTable = null;
            this.FieldDescription = null;
            this.SourceDataTable = null;
            this.InterfaceDBFieldDescriptionTable = null;
            this.GroupDataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
        }
    }
}
