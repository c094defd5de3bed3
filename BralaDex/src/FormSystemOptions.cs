/*
 * Shows the SystemOptions table as a two-level tree of sections and keys in a DataTreeGridView,
 * and lets the user edit option values and delete rows. The constructor builds one query, fills a
 * DataTable through a SQL Server Compact adapter that has a command builder attached, sets the
 * grid's feature flags, a field description row and a default style, and then binds all of this
 * with SetDataSourse. A grid refresh reruns the same query into a new table in BeforeRefreshGrid,
 * and the tree is collapsed again in AfterRefreshGrid. Two grid events add limits: only the Value
 * column can be edited, and a top-level row can't be deleted while child rows point to it. Window
 * options are saved on close and applied on load, under the key this.Name.
 */
using VELVETRO;
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace BralaDex
{
    public partial class FormSystemOptions : Form, TranslateMDI
    {
        /// <summary>
        /// Kept in a field so that BeforeRefreshGrid reruns exactly the query the constructor used.
        /// </summary>
        private string SQLString = "";

        /// <summary>
        /// The constructor fills this table, and each refresh replaces it with a new instance that
        /// reaches the grid through e.pDatatable.
        /// </summary>
        private DataTable SystemOptionsBDataTable = new DataTable();
        private DataTable InterfaceDBFieldDescriptionTable = new DataTable();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Supplies InterfaceDBConnection for every query here, and is also passed to the
        /// translation, binding and form-option helpers.
        /// </summary>
        private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
        /// <summary>
        /// Passed by ref to SetDataSourse, and replaced together with InterfaceDBBuilder on each
        /// refresh.
        /// </summary>
        private System.Data.SqlServerCe.SqlCeDataAdapter InterfaceDBDataAdapter;
        /// <summary>
        /// A SqlCeCommandBuilder attaches to the adapter so it can derive write commands from the
        /// SELECT; it is recreated whenever the adapter is.
        /// </summary>
        private System.Data.SqlServerCe.SqlCeCommandBuilder InterfaceDBBuilder;

        public FormSystemOptions(OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
        {
            // Set back to Default at the end of the constructor, after both the fill and the
            // binding.
            Cursor.Current = Cursors.WaitCursor;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
            this.ShowInTaskbar = false;
            MyVELVETRO_Tools.InitializeMenuAndTools(0, this, null);

            try
            {
                // The Option name column takes SectionName for Level 0 rows and KeyName for Level
                // 1 rows. Value binary holds '*' when ValueBinary is not null and '' otherwise, so
                // the binary content itself is never loaded. Sorting by Level first puts every
                // section row before every key row.
                SQLString = "SELECT SystemOptionsID,ParentID,Level, Case when [Level]=0 THEN SectionName when [Level]=1 THEN KeyName END AS [Option name] " +
                            ", ValueString as [Value],   Case when [ValueBinary] IS NULL THEN '' " +
                            "when [ValueBinary] IS NOT NULL THEN '*' END AS [Value binary] FROM SystemOptions ORDER BY [Level],SectionName,KeyName ";
                InterfaceDBDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter(SQLString, MyORIS_Interface.InterfaceDBConnection);
                InterfaceDBBuilder = new System.Data.SqlServerCe.SqlCeCommandBuilder(InterfaceDBDataAdapter);
                // If this throws a SqlCeException, the handler below shows the errors and
                // construction goes on, binding whatever the table holds.
                InterfaceDBDataAdapter.Fill(SystemOptionsBDataTable);
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                String errorMessages = "";
                // Builds one text from every error in the exception, each headed by its index,
                // followed by its message and source.
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    errorMessages += "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "Source: " + ex.Errors[i].Source;
                }
                MessageBox.Show(errorMessages, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // These flags turn on the grid's built-in update, delete, export, find, refresh, style
            // and collapse/expand-all features.
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableExpandAll = true;
            // The columns of the description table come from CreateFieldDescriptionTable; the only
            // row added here is for SystemOptionsID.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref InterfaceDBFieldDescriptionTable);
            InterfaceDBFieldDescriptionTable.Rows.Add(new Object[] { "SystemOptionsID", "SystemOptionsID", "SystemOptionsID", "", "", "", true, true, false, true, 0 });
            // The style makes Option name the tree column and hides the column and row headers.
            // SystemOptionsID, ParentID and Level are hidden, while Option name (width 232) and
            // Value (width 380) are shown in that order. Value binary has no entry here.
            dataTreeGridView1.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><TreeColumnName TreeColumnName=\"Option name\" /><ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" /><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><Row AutoSizeRowsMode=\"None\" Height=\"22\" EvenRowBackColor=\"-657931\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"SystemOptionsID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"80\"></Column><Column Name=\"ParentID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"3\" Width=\"100\"></Column><Column Name=\"Level\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"4\" Width=\"100\"></Column><Column Name=\"Option name\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"232\"></Column><Column Name=\"Value\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"380\"></Column></ColumnStyle></Style>";
            // Binds the filled table, the connection, the adapter, the description table and the
            // form name, which the grid can use as a key.
            dataTreeGridView1.SetDataSourse(SystemOptionsBDataTable,
                                            MyORIS_Interface.InterfaceDBConnection,
                                            ref InterfaceDBDataAdapter,
                                            InterfaceDBFieldDescriptionTable,
                                            "",
                                            this.Name,
                                            MyORIS_Interface,
                                            "", "",
                                            null, null, null, "");

            // The tree starts collapsed, and AfterRefreshGrid collapses it again after each
            // refresh.
            dataTreeGridView1.CollapsAll();
            TranslateMDIForm();
            Cursor.Current = Cursors.Default;
        }

        private void FormSystemOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the window options under this.Name, the same key that FormSystemOptions_Load
            // uses to read them back.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }
        private void FormSystemOptions_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Gives access to the hidden Action strip, whose items use MergeAction.Replace. The setter
        /// replaces only the field; the Click handlers the designer attached stay on the old items.
        /// </summary>
        public System.Windows.Forms.ToolStrip toolStripChildAction
        {
            get
            {
                return toolStripAction;
            }

            set
            {
                toolStripAction = value;
            }
        }
        /// <summary>
        /// Gives access to the hidden Tools strip, in the same way as toolStripChildAction.
        /// </summary>
        public System.Windows.Forms.ToolStrip toolStripChildTools
        {
            get
            {
                return toolStripTools;
            }

            set
            {
                toolStripTools = value;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void FormSystemOptions_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
        }

        private void updateToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void updateToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void finedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Builds a new table and a new adapter from SQLString and hands the table to the grid
        /// through e.pDatatable. If a SqlCeException occurs, the errors are shown and e.pDatatable
        /// is not set.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                SystemOptionsBDataTable = new DataTable();
                InterfaceDBDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter(SQLString, MyORIS_Interface.InterfaceDBConnection);
                InterfaceDBBuilder = new System.Data.SqlServerCe.SqlCeCommandBuilder(InterfaceDBDataAdapter);
                InterfaceDBDataAdapter.Fill(SystemOptionsBDataTable);
                e.pDatatable = SystemOptionsBDataTable;
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                String errorMessages = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    errorMessages += "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "Source: " + ex.Errors[i].Source;
                }
                MessageBox.Show(errorMessages, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Keeps the tree collapsed after a refresh, as it is after construction.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            dataTreeGridView1.CollapsAll();
        }

        private void refreshToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void translateToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        public void TranslateMDIForm()
        {
            // Uses the full name of the executing assembly as the translation context for the
            // form's texts.
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Cancels the edit and ends editing for any column other than Value, so Option name and
        /// the hidden ID columns stay read-only. For example, starting an edit on an Option name
        /// cell is cancelled at once.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            if (e.ColumnName != "Value")
            {
                e.Cancel = true;
                e.FinishEditing = true;
            }
        }

        /// <summary>
        /// e.RowIndex is used directly as a row index into SourceDataTable. A ParentID of "0" or
        /// empty marks a section row. For such a row the code queries for any SystemOptions row
        /// whose ParentID is this row's SystemOptionsID, and key rows skip the check.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            Int32 index = e.RowIndex;
            if (dataTreeGridView1.SourceDataTable.Rows[index]["ParentID"].ToString() == "0" ||
                dataTreeGridView1.SourceDataTable.Rows[index]["ParentID"].ToString() == "")
            {
                String SQLFetchString = "SELECT SystemOptionsID FROM SystemOptions WHERE ParentID = @ParentID";
                SqlCeCommand ParentCommand = new SqlCeCommand(SQLFetchString, MyORIS_Interface.InterfaceDBConnection);
                ParentCommand.Parameters.AddWithValue("@ParentID", dataTreeGridView1.SourceDataTable.Rows[index]["SystemOptionsID"]);
                // ExecuteScalar returns null when there is no child, and otherwise the ID of the
                // first child found. For example, a section with ID 5 that has a key row with
                // ParentID 5 gets a non-null result, and the delete is cancelled.
                object DaudzValibnosiInGridja = ParentCommand.ExecuteScalar();
                if (DaudzValibnosiInGridja != null && DaudzValibnosiInGridja.ToString() != "")
                {
                    // Both the message and the title go through TranslateString in the "BralaDex"
                    // context before they are shown.
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("First delete sub items.", MyORIS_Interface, "BralaDex"),
                                    MyVELVETRO_Tools.TranslateString("Sub items detected!", MyORIS_Interface, "BralaDex"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information
                    );
                    e.Cancel = true;
                }
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Both the Form options menu item and the toolbar button call this, so a change here
        /// applies to both.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }
    }
}
