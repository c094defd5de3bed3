/*
 * Shows news items as a tree in a VELVETRO grid and can replace them with a news file downloaded
 * over the web. Each row has ID, ParentID, Level and Comment columns. The constructor fills
 * SystemNewsDataTable through ReadXMLFile and binds it to the grid. Every later grid refresh takes
 * whatever table that field holds at that moment, through BeforeRefreshGrid. The download button
 * starts an asynchronous WebClient download into a Temp file, and the completion handler moves the
 * file into the startup folder, imports it again and refreshes the grid. A dirty tracker attached
 * in Load puts a confirmation in front of both closing and downloading.
 */
namespace BralaDex
{
    using VELVETRO;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using System.Linq;
    using GalmeBex;

    /// <summary>
    /// Form News
    /// </summary>
    public class FormNews : Form, TranslateMDI
    {
        /// <summary>
        /// The interface object given to the constructor. It goes into nearly every settings,
        /// translation, import and progress call, and it supplies the connection passed to the
        /// grid, so it must be set before any of those calls run.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Used only by ReadXMLFile, which runs once in the constructor and again after each
        /// finished download.
        /// </summary>
        private ImportData MyImportData = new ImportData();
        /// <summary>
        /// Passed by ref to SetDataSourse, which may assign it. The form does not read it anywhere
        /// else.
        /// </summary>
        private SqlCeDataAdapter InterfaceDBDataAdapter;
        private SqlCeCommandBuilder InterfaceDBBuilder;
        /// <summary>
        /// The table the grid shows. ReadXMLFile replaces this reference rather than filling the
        /// old table, so code that needs the latest data must read the field and not keep an
        /// earlier reference.
        /// </summary>
        private DataTable SystemNewsDataTable = new DataTable();
        /// <summary>
        /// Describes the grid's fields to SetDataSourse. CreateFieldDescriptionTable sets its
        /// columns, and the constructor adds one row for ID.
        /// </summary>
        private DataTable InterfaceDBFieldDescriptionTable = new DataTable();
        private System.ComponentModel.IContainer components;
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private bool ProgressStarted = false;
        /// <summary>
        /// Built once in the constructor from the interface font settings. CellFormatting gives it
        /// to the cells of level-0 rows.
        /// </summary>
        private Font BoldFont;
        private string SQLString = "";


        /// <summary>
        /// Empty until the constructor sets it. DownloadFileAsync writes to this path, and
        /// DownloadFileCallbackCompleted moves the file from there.
        /// </summary>
        string NewsFile = "";
        string thisPath = "";
        private System.Net.WebClient Client = new System.Net.WebClient();
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator64;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonExport;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripButton toolStripButtonRefresh;
        /// <summary>
        /// The grid that every handler works through. BeforeInsert and GetMaxID read and change its
        /// SourceDataTable, and CellFormatting reads its treeGridView1 rows.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private ToolStripButton toolStripButtonAddChild;
        /// <summary>
        /// The download button. Its Click handler is toolStripButton1_Click.
        /// </summary>
        private ToolStripButton toolStripButton1;

        // Define form dirty flags
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// The order of the steps matters. The interface is stored before any setting is read, the
        /// grid exists only after InitializeComponent, and ReadXMLFile must build the table before
        /// SetDataSourse binds it.
        /// </summary>
        public FormNews(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
            {
                // The wait cursor covers loading, binding and translating the form. It is reset at
                // the end of the constructor.
                Cursor.Current = Cursors.WaitCursor;
                MyDORVOTRO_Interface = pDORVOTRO_Interface;
                // Creates the grid, toolbars and menu items that the rest of the constructor
                // configures.
                InitializeComponent();
                this.ShowInTaskbar = true;
                MyVELVETRO_Tools.InitializeMenuAndTools(0, this, null);

                // Bold font for main rows
                string Font_Name = MyVELVETRO_Tools.GetSetting("Interface font", "Font name", "Microsoft Sans Serif", MyDORVOTRO_Interface, true);
                // float.Parse uses the current culture, so a stored size must use that culture's
                // decimal separator. A non-numeric value throws from the constructor.
                float Font_Size = float.Parse(MyVELVETRO_Tools.GetSetting("Interface font", "Font size", "10", MyDORVOTRO_Interface, true));
                // Settings are read with defaults of Microsoft Sans Serif and 10, so a missing
                // setting still gives a 10-point bold font.
                BoldFont = new Font(Font_Name, Font_Size, FontStyle.Bold);

            // The startup folder. The Temp subfolder under it is the download target, and the
            // folder itself is where the completion handler places the file.
            thisPath = System.Windows.Forms.Application.StartupPath;

            // Downloads land here and are then moved to the startup folder.
            NewsFile = thisPath + "\\Temp\\JaldaDorNews.XML";

            Client = new System.Net.WebClient();

            // Handlers are attached once, to the one client used by every download.
            Client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCallbackCompleted);
            Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback);


            // This runs before SetDataSourse so the table passed there already has columns. The
            // result is ignored because the table has a schema either way.
            ReadXMLFile();

            // Ко-во кнопок
            if (MyDORVOTRO_Tools.EnableProgramming)
            {
                // Insert, child insert, update and delete are switched on only in programming
                // mode. The viewing tools below are always on.
                dataTreeGridView1.EnableInsert = true;
                dataTreeGridView1.EnableInsertChild = true;
                dataTreeGridView1.EnableUpdate = true;
                dataTreeGridView1.EnableDelete = true;
            }
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableExpandAll = true;

            // Field_Description_Table
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref InterfaceDBFieldDescriptionTable);
            // Only the ID column gets a description row. Its remaining arguments are laid out as
            // CreateFieldDescriptionTable defines them.
            InterfaceDBFieldDescriptionTable.Rows.Add("ID", "ID", "ID", "", "", "", false, true, false, false, 0);

            // Comment is the tree column, and ID, ParentID and Level are hidden. CellFormatting
            // reads the Level cell by name, so that column must stay in the grid even while
            // hidden.
            dataTreeGridView1.DefaultGriStyle = 
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<Style>" +
            "<GridStyle>" +
                "<TreeColumnName TreeColumnName=\"Comment\" />" +
                "<ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" />" +
                "<RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" />" +
                "<GridColor ForeColor=\"0\" BackColor=\"0\" SelectionForeColor=\"0\" SelectionBackColor=\"0\" GridColor=\"-1\" BackgroundColor=\"-5526613\"/>" +
                "<Row AutoSizeRowsMode=\"DisplayedCellsExceptHeaders\" Height=\"22\" EvenRowBackColor=\"-2097185\" />" +
            "</GridStyle>" +
            "<ColumnStyle>" +
                "<AutoSizeColumnsMode AutoSizeColumnsMode=\"Fill\" />" +
                "<Column Name=\"ID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"20\"></Column>" +
                "<Column Name=\"ParentID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"20\"></Column>" +
                "<Column Name=\"Level\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"20\"></Column>" +
                "<Column Name=\"Comment\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"3\" Width=\"232\">" +
                    "<Grid Alignment=\"NotSet\" WrapMode=\"True\" Format=\"\" StatisticFunction=\"\" NullValue=\"\"/>" +
                    "<GridColor ForeColor=\"0\" BackColor=\"-851982\" SelectionForeColor=\"0\" SelectionBackColor=\"0\"/>" +
                "</Column>" +
            "</ColumnStyle>" +
            "</Style>";

            // Export
            dataTreeGridView1.exportType = ExportTypeENUM.ExportTypeToXML;
            // The export dialog hides the selected-records and show-file options and keeps both
            // off.
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsIsVisible = false;
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsValue = false;
            dataTreeGridView1.exportCheckBoxShowExportFileIsVisible = false;
            dataTreeGridView1.exportCheckBoxShowExportFileValue = false;

            // The grid gets the table ReadXMLFile built. Later reloads replace the field rather
            // than this table.
            dataTreeGridView1.SetDataSourse(
                SystemNewsDataTable,
                MyDORVOTRO_Interface.InterfaceDBConnection,
                ref InterfaceDBDataAdapter,
                InterfaceDBFieldDescriptionTable,
                "",
                this.Name,
                MyDORVOTRO_Interface,
                "",
                "",
                toolStripAction,
                toolStripTools,
                null,
                ""
                );

            // The form opens collapsed. AfterRefreshGrid restores the same state after every
            // refresh.
            dataTreeGridView1.CollapsAll();

            // Translation runs after InitializeComponent and grid setup, so every control and menu
            // text already exists when TranslateForm walks the form.
            TranslateMDIForm();
            
             
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Imports the news file through ImportData and replaces SystemNewsDataTable with the
        /// result. Returns true only when the import succeeded. The grid picks up the new table on
        /// its next refresh, through BeforeRefreshGrid.
        /// </summary>
        private bool ReadXMLFile()
        {
            // The data set is passed by ref, so ImportDataSet can return a different object.
            // Tables[0] is read from whatever it returns, which assumes a successful import yields
            // at least one table.
            DataSet MyDataSet = new DataSet();
            // The import is asked for the XML export type and the JaldaDorNews.XML name. This is
            // the same name the completion handler writes into the startup folder.
            bool Retun_Bool = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref MyDataSet, ExportTypeENUM.ExportTypeToXML, "JaldaDorNews.XML");
            if (Retun_Bool)
            {
                // CopyToDataTable throws on a sequence with no rows, which is why an empty import
                // takes the else branch. Select with an empty filter keeps every row and sorts by
                // ID. For IDs 2, 10 and 5 in an integer column, the copy holds 10, 5, 2 in that
                // order.
                if (MyDataSet.Tables[0].Rows.Count != 0)
                {

                    // Order By ID DESC

                    SystemNewsDataTable = MyDataSet.Tables[0].Select("", "[ID] DESC").CopyToDataTable();
                }
                else
                {
                    // The empty imported table is used as it is, with whatever columns the import
                    // produced.
                    SystemNewsDataTable = MyDataSet.Tables[0];
                }
            }
            else
            {
                // Таблица новостей
                if (SystemNewsDataTable.Columns.Count == 0)
                {
                    // On a failed import, a table that already has columns is kept unchanged. Only
                    // a table with no columns gets this four-column schema. Its names match those
                    // used by BeforeInsert, GetMaxID, CellFormatting and the default grid style.
                    SystemNewsDataTable.Columns.Add("ID", typeof(System.Int32));
                    SystemNewsDataTable.Columns.Add("ParentID", typeof(System.Int32));
                    SystemNewsDataTable.Columns.Add("Level", typeof(System.Int32));
                    SystemNewsDataTable.Columns.Add("Comment", typeof(System.String));

                }
                // A false result makes the completion handler skip its grid refresh. The
                // constructor ignores the result.
                return false;
            }
            // Returned even when the imported table is empty.
            return true;
        }
        #region TranslateMDIForm
        /// <summary>
        /// Implements TranslateMDI, and the constructor calls it once at the end. The executing
        /// assembly's full name is passed along with the form.
        /// </summary>
        public void TranslateMDIForm()
        {
            MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
        }
        #endregion
        /// <summary>
        /// The dirty tracker is created here, so it is null until Load has run. FormClosing and the
        /// download handler both read it.
        /// </summary>
        private void FormNews_Load(object sender, EventArgs e)
        {
            // Create and attach the dirty tracker
            _dirtyTracker = new ClassFormDirtyTracker(this);
            // Applies stored form options keyed by this.Name. SaveFormOptionsInToUI in FormClosing
            // writes them back under the same name.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Runs before every close. Options and grid style are written only on the path that does
        /// not cancel.
        /// </summary>
        private void FormNews_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the user declines, the close is cancelled and no options or grid style are saved.
            if (_dirtyTracker.IsDirty)
            {
                // A false result from MessageAreYouSure is taken as the user declining.
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Form options and grid style are saved only when the close goes ahead.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // Stores the current grid layout. The form only saves the style; it does not load one
            // itself.
            dataTreeGridView1.SaveGridStyle();
            _dirtyTracker.IsDirty = false;
        }

        #region AddRecodrChild
        /// <summary>
        /// Each menu item and its toolbar button call the same grid method. A change to one action
        /// must be made in both handlers, here and in the pairs below.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }
        #endregion
        #region Update
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Update starts in-place editing in the grid rather than opening a separate dialog.
            dataTreeGridView1.StartEditing();
        }
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }
        #endregion
        #region Delete
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the records marked in the grid, not just the current row.
            dataTreeGridView1.DeleteMarkedRecords();
        }
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        #endregion
        #region Print
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        #endregion
        #region Fined
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        #endregion
        #region Style
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        #endregion
        #region Refresh
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        #endregion
        #region Export
        /// <summary>
        /// The button and the menu item both go through exportDate, so the expand and collapse
        /// around the export apply to both.
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            exportDate();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportDate();
        }

        private void exportDate()
        {
            // The tree is expanded for the export and collapsed again afterwards, matching the
            // collapsed state kept after load and refresh.
            dataTreeGridView1.ExpandAll();
            // The export dialog is opened with JaldaDorNews as the name. BeforeStartExport and
            // AfterExport are raised around it.
            dataTreeGridView1.ShowFormExport("JaldaDorNews");
            dataTreeGridView1.CollapsAll();
        }
        #endregion
        #region dataTreeGridView1

        /// <summary>
        /// Builds the new row from the row at e.RowIndex in SourceDataTable. This treats e.RowIndex
        /// as an index into that table, not into the displayed tree.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {

            // Cancel is set because this handler adds the new row itself, so the grid should not
            // add a row of its own.
            e.Cancel = true;

            // These defaults apply only when there is no current row.
            int ParentID = 0;
            int ThisID = 0;
            int Level = 0;
            // RowIndex -1 means there is no current row. A new record then gets ParentID 0 and
            // Level 0, and a child gets ParentID 0 and Level 1.
            if (e.RowIndex != -1)
            {
                // A DBNull in any of these three cells becomes an empty string, and int.Parse then
                // throws FormatException out of this handler.
                ThisID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["ID"].ToString());
                ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["ParentID"].ToString());
                Level = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Level"].ToString());
            }

            // A sibling copies the current row's ParentID and Level. A child takes the current
            // row's ID as ParentID and one level deeper. For a current row with ID 4, ParentID 0
            // and Level 0, the sibling gets ParentID 0 and Level 0, and the child gets ParentID 4
            // and Level 1.
            if (e.AddChild == false)
            {
                DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                // The new row is not yet in Rows, so GetMaxID counts only existing rows. For
                // existing IDs 1 to 4, it gives 5.
                NewRow["ID"] = GetMaxID();
                NewRow["ParentID"] = ParentID;
                NewRow["Level"] = Level;
                // Comment starts as an empty string rather than DBNull.
                NewRow["Comment"] = "";
                dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                // AcceptChanges marks the new row Unchanged, so a data adapter update does not see
                // it as an added row.
                dataTreeGridView1.SourceDataTable.AcceptChanges();
            }
            else
            {
                DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                // The child goes one level below the current row. A current Level of 2 gives the
                // child Level 3.
                Level = Level + 1;
                NewRow["ID"] = GetMaxID();
                // The child's parent is the current row itself, not the current row's parent.
                NewRow["ParentID"] = ThisID;
                NewRow["Level"] = Level;
                NewRow["Comment"] = "";
                dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                dataTreeGridView1.SourceDataTable.AcceptChanges();
            }

        }

        /// <summary>
        /// Returns one more than the largest ID in the grid's table. IDs 3, 7 and 5 give 8, and an
        /// empty table gives 1. Each ID goes through ToString and int.Parse, so a null ID throws.
        /// </summary>
        private int GetMaxID()
        {
            int MaxID = 0;
            // Scans every row once per inserted record, so the cost grows with the table size.
            foreach (DataRow dr in dataTreeGridView1.SourceDataTable.Rows)
            {
                if (int.Parse(dr["ID"].ToString()) > MaxID)
                {
                    MaxID = int.Parse(dr["ID"].ToString());
                }
            }
            // Adding 1 here is what makes an empty table start at ID 1.
            MaxID = MaxID + 1;
            return MaxID;
        }

        /// <summary>
        /// Each refresh reloads from the current SystemNewsDataTable field, which is how a table
        /// replaced by ReadXMLFile reaches the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Whatever is assigned to e.pDatatable is the table the grid reloads from. Changing
            // this to a different table changes what every refresh shows.
            e.pDatatable = SystemNewsDataTable;
        }

        /// <summary>
        /// Runs for each cell being formatted, so every column of a level-0 row gets the same
        /// style.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                    // The header row's -1 index or a null Level value throws here, and the catch
                    // leaves that cell with its default style.
                    DataGridViewRow r = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                    // Level is compared as text. Only rows whose Level reads "0" get the top-level
                    // look.
                    if (r.Cells["Level"].Value.ToString() == "0")
                    {
                        // The bold font only replaces a font the cell style already has.
                        if (e.CellStyle.Font != null)
                        {
                            // The one shared BoldFont instance is handed to every matching cell,
                            // and no new font is created per cell.
                            e.CellStyle.Font = BoldFont;
                        }
                        // Dark green text (0, 128, 0) on a light green background (180, 255, 180).
                        // Selected cells use a very pale green text (230, 255, 230).
                        e.CellStyle.ForeColor = Color.FromArgb(0, 128, 0);
                        e.CellStyle.SelectionForeColor = Color.FromArgb(230, 255, 230);
                        e.CellStyle.BackColor = Color.FromArgb(180, 255, 180);
                    }
             }
            catch { }
        }

        #endregion
        /// <summary>
        /// The flag check, the dirty check, the wait cursor and the async start run in this order.
        /// An early return leaves the cursor and the progress display untouched.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // One WebClient serves every download and cannot run two at once. This flag stays true
            // from a successful start until the completion handler ends.
            if (ProgressStarted)
                return;

            // Downloading reloads the table shown, so unsaved edits need confirmation first.
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text)) return;

            // The form's own Cursor is used, not Cursor.Current as in the constructor. The form's
            // Cursor stays in place while the download runs in the background, until the
            // completion handler resets it.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            string SourceFile = System.Windows.Forms.Application.StartupPath;
            Uri SourceUrl = new Uri("http://downloads.example/Downloads/OA/JaldaDorNews.XML");
            try
            {
                // The progress maximum of 100 matches the 0 to 100 range of ProgressPercentage
                // that DownloadProgressCallback passes on.
                MyDORVOTRO_Interface.ProgressStart(100, MyVELVETRO_Tools.TranslateString("Download news from internet", MyDORVOTRO_Interface, "BralaDex"));
                // The file goes to the Temp path first. ProgressStarted is set only after
                // DownloadFileAsync returns without throwing, so a failed start leaves it false.
                Client.DownloadFileAsync(SourceUrl, NewsFile);
                ProgressStarted = true;
            }
            catch (Exception ex)
            {
                // A start that throws raises no completion event for this call, so this block
                // closes the progress display and restores the cursor itself.
                MyDORVOTRO_Interface.ProgressFinish();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // The full exception text, including the stack trace, is shown to the user.
                MessageBox.Show(ex.ToString(), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
        {
            // Forwards the percentage unchanged. WebClient raises this on the thread that started
            // the download, so the progress display is updated on the form's thread.
            MyDORVOTRO_Interface.Progress(e.ProgressPercentage);
        }
        /// <summary>
        /// Raised when the download ends. WebClient raises it on the thread that started the
        /// download, so form controls and the cursor can be used here.
        /// </summary>
        void DownloadFileCallbackCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Runs after success, error and cancellation alike. Only the file move below depends
            // on the outcome.
            MyDORVOTRO_Interface.ProgressFinish();
            // A failed delete or move is swallowed. The reload below still runs and imports
            // whatever file the import then finds.
            try
            {
                string LocalFile = System.Windows.Forms.Application.StartupPath;
                // File.Move throws if the target exists, so any old copy is deleted first.
                // File.Delete does nothing when the file is missing.
                if (e.Error == null && !e.Cancelled)
                {
                    System.IO.File.Delete(LocalFile + "\\JaldaDorNews.XML");
                    System.IO.File.Move(NewsFile, LocalFile + "\\JaldaDorNews.XML");
                }

            }
            catch { }

            MyDORVOTRO_Interface.ProgressFinish();
            // Restores the cursor set to WaitCursor when the download started.
            this.Cursor = System.Windows.Forms.Cursors.Default;

            // Read new file
            if (ReadXMLFile())
            {
                // RefreshGrid raises BeforeRefreshGrid, which hands over the table ReadXMLFile
                // just built, and then AfterRefreshGrid, which collapses the tree again. After a
                // failed import, the grid keeps showing its current rows.
                dataTreeGridView1.RefreshGrid();
            }

            // Cleared last, so a new download can start only after the reload above has finished.
            ProgressStarted = false;
        }

        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            // Every refresh, including the one after a download, leaves the tree collapsed.
            dataTreeGridView1.CollapsAll();
        }

        private void dataTreeGridView1_AfterExport(object sender, AfterExportArgs e)
        {
            // The chosen export file name is stored under CurrentExportImport / FormNews.
            MyVELVETRO_Tools.SetSetting("CurrentExportImport", "FormNews", e.ExportFileName, MyDORVOTRO_Interface);
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Starting an export clears the dirty flag, so closing after an export does not
            // prompt.
            _dirtyTracker.IsDirty = false;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNews));
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new ToolStripMenuItem();
            this.addChildToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.finedToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator64 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.drillDownToolStripMenuItem = new ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripAction = new ToolStrip();
            this.toolStripButtonAddNewRecord = new ToolStripButton();
            this.toolStripButtonAddChild = new ToolStripButton();
            this.toolStripButtonUpdate = new ToolStripButton();
            this.toolStripButtonDeleteRecord = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.toolStripButtonCopy = new ToolStripButton();
            this.toolStripButtonPaste = new ToolStripButton();
            this.toolStripTools = new ToolStrip();
            this.toolStripButtonPrint = new ToolStripSplitButton();
            this.toolStripButtonFined = new ToolStripButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripMiscellaneous = new ToolStrip();
            this.toolStripButtonFormOptions = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.toolStripButton1 = new ToolStripButton();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.Font = new System.Drawing.Font("Segoe UI", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 1);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(93, 24);
            this.menuStrip1.TabIndex = 19;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::BralaDex.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::BralaDex.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new System.EventHandler(this.addChildToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::BralaDex.Properties.Resources.x;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(168, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator64,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator2,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::BralaDex.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Export1;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripSeparator64
            // 
            this.toolStripSeparator64.Name = "toolStripSeparator64";
            this.toolStripSeparator64.Size = new System.Drawing.Size(165, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::BralaDex.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::BralaDex.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Alt | Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::BralaDex.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = DockStyle.None;
            this.toolStripAction.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 1);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 18;
            this.toolStripAction.Text = "Action";
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::BralaDex.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddChild.Image")));
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child";
            this.toolStripButtonAddChild.Click += new System.EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::BralaDex.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::BralaDex.Properties.Resources.x;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::BralaDex.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::BralaDex.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste";
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(156, 1);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(253, 25);
            this.toolStripTools.TabIndex = 17;
            this.toolStripTools.Text = "Tools";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::BralaDex.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::BralaDex.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFilter.Image")));
            this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter";
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::BralaDex.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::BralaDex.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::BralaDex.Properties.Resources.Export1;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::BralaDex.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::BralaDex.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9,
            this.toolStripButton1});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(409, 1);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(84, 25);
            this.toolStripMiscellaneous.TabIndex = 20;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::BralaDex.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Download news from internet";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataTreeGridView1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Silver;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 26);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(493, 222);
            this.dataTreeGridView1.TabIndex = 21;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
            this.dataTreeGridView1.AfterExport += new VELVETRO.AfterExportEventHandler(this.dataTreeGridView1_AfterExport);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AfterRefreshGrid += new VELVETRO.AfterRefreshGridEventHandler(this.dataTreeGridView1_AfterRefreshGrid);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // FormNews
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 248);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.dataTreeGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(509, 286);
            this.Name = "FormNews";
            this.Text = "System news";
            this.FormClosing += new FormClosingEventHandler(this.FormNews_FormClosing);
            this.Load += new System.EventHandler(this.FormNews_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
