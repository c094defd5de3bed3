/*
 * Shows a tree of lessons read from an XML list whose file name depends on the interface language,
 * and lets the user edit, export and refresh that tree and play the lesson videos it links to. The
 * constructor loads the list into SystemLessonsDataTable and binds it to the tree grid;
 * BeforeRefreshGrid hands that same table back on every refresh. A toolbar button downloads a
 * fresh list into Temp; the completion handler moves it to the startup folder, rereads it and
 * refreshes the grid. Clicking a Play cell opens a cached video or starts downloading it, and the
 * video is opened once the download passes 1 percent. ProgressStarted is shared by both download
 * paths so that a new download cannot start while one is running, and NewsFile2 is shared by the
 * click, progress and completion handlers.
 */
#pragma warning disable IDE1006, IDE0017, IDE0019, IDE0028, CA1031, CA1303, CA1416
namespace BralaDex
{
    using System;
    using System.IO;
    using System.Net;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Reflection;
    using System.Linq;
    using OA_BusinessObject;
    using VELVETRO;
    using OA_InterfaceOptions;

    public partial class FormLessons : Form
    {
        /// <summary>
        /// Table shown by the grid. ReadXMLFile replaces it after a successful read, and
        /// BeforeRefreshGrid passes it to the grid on each refresh.
        /// </summary>
        private DataTable SystemLessonsDataTable = new DataTable();
        private VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
        private DataTable InterfaceDBFieldDescriptionTable = new DataTable();
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Set once in the constructor; supplies the language, the database connection, translation
        /// and the progress display used throughout.
        /// </summary>
        private ORIS_Interface MyORIS_Interface;
        private string ProgressLable = "";
        /// <summary>
        /// Temp path that the lesson list is downloaded into; DownloadFileCallbackCompleted moves
        /// it from there to the startup folder.
        /// </summary>
        private string NewsFile = "";
        /// <summary>
        /// Local Temp path of the video currently being opened or downloaded; RunVideo opens
        /// whatever path this holds at the time of the call.
        /// </summary>
        private string NewsFile2 = "";
        private string WMVFileName = "";
        private string thisPath = "";
        /// <summary>
        /// Set from CurrentRowIndex and used to index SourceDataTable when swapping the Play icon;
        /// GridDatatableRowIndex below indexes grid rows, and -1 in it means no row was resolved.
        /// </summary>
        private int GridRowIndex = -1;
        private int GridDatatableRowIndex = -1;
        private string SQLString = "";
        /// <summary>
        /// Downloads the lesson list; the constructor assigns a new instance and attaches the
        /// completion and progress handlers to it.
        /// </summary>
        WebClient Client = new WebClient();
        private SqlCeDataAdapter InterfaceDBDataAdapter;
        private SqlCeCommandBuilder InterfaceDBBuilder;
        /// <summary>
        /// True while either download runs. The list button and the Play click both check it, so
        /// only one download starts at a time.
        /// </summary>
        private bool ProgressStarted = false;
        /// <summary>
        /// Keeps DownloadProgressCallback2 from opening the same video more than once per download;
        /// DownloadFileCallbackCompleted2 resets it.
        /// </summary>
        private bool VideoAlreadyRuning = false;
        /// <summary>
        /// Created in FormLessons_Load from the grid font; CellFormatting applies it to rows
        /// without a LessonURL.
        /// </summary>
        private Font BoldFont;
        
        /// <summary>
        /// Created in FormLessons_Load; checked before closing and before replacing the list with a
        /// downloaded one.
        /// </summary>
        ClassFormDirtyTracker _dirtyTracker;


        public FormLessons(ORIS_Interface pORIS_Interface)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            this.ShowInTaskbar = true;
            MyVELVETRO_Tools.InitializeMenuAndTools(0, this, null);

            thisPath = Application.StartupPath;
            // The ka-GE language uses one file name and every other language the En one;
            // ReadXMLFile, exportDate and the download button make the same split, so all four
            // must stay in step.
            if (pORIS_Interface.LanguageAbreviation == "ka-GE")
            {
                NewsFile = thisPath + @"\Temp\JaldaDorLessons.XML";
            }
            else
            {
                NewsFile = thisPath + @"\Temp\JaldaDorLessonsEn.XML";
            }

            Client = new WebClient();
            // The handlers must be attached before any download starts, because completion is the
            // only point where the new list is moved into place and reread.
            Client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCallbackCompleted);
            Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback);
            // Runs before SetDataSourse so the grid binds to the loaded table, or to the empty
            // six-column schema when the read fails.
            ReadXMLFile();
            // Insert, child insert, update and delete are enabled only when EnableProgramming is
            // true; export, find, print, refresh, style, collapse and expand are always enabled.
            if (MyORIS_Tools.EnableProgramming == true)
            {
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
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref InterfaceDBFieldDescriptionTable);
            // Field descriptions for the ID and Play columns; the two rows differ only in their
            // tenth value.
            InterfaceDBFieldDescriptionTable.Rows.Add(new object[] { "ID", "ID", "ID", "", "", "", false, true, false, false, 0 });
            InterfaceDBFieldDescriptionTable.Rows.Add(new object[] { "Play", "Play", "Play", "", "", "", false, true, false, true, 0 });
            // Default style: Comment is the tree column, ID, ParentID, Level and LessonURL are
            // hidden, and Play is a frozen 28-pixel column shown before Comment.
            dataTreeGridView1.DefaultGriStyle = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Style><GridStyle><TreeColumnName TreeColumnName=\"Comment\" />" +
                "<ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"18\" BorderStyle=\"Raised\" />" +
                "<RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" />" +
                "<GridColor ForeColor=\"0\" BackColor=\"0\" SelectionForeColor=\"0\" SelectionBackColor=\"0\" GridColor=\"-1\" BackgroundColor=\"-5526613\"/>" +
                "<Row AutoSizeRowsMode=\"None\" Height=\"22\" EvenRowBackColor=\"-657931\" />" +
                "</GridStyle>" +
                "<ColumnStyle>" +
                "<AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" />" +
                "<Column Name=\"ID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"0\" Width=\"20\"></Column>" +
                "<Column Name=\"ParentID\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"1\" Width=\"20\"></Column>" +
                "<Column Name=\"Level\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"2\" Width=\"20\"></Column>" +
                "<Column Name=\"Play\" Visible=\"True\" Frozen=\"True\" DisplayIndex=\"3\" Width=\"28\">" +
                "<GridColor ForeColor=\"0\" BackColor=\"-1\" SelectionForeColor=\"0\" SelectionBackColor=\"-1\"/>" +
                "</Column>" +
                "<Column Name=\"Comment\" Visible=\"True\" Frozen=\"False\" DisplayIndex=\"4\" Width=\"1232\"></Column>" +
                "<Column Name=\"LessonURL\" Visible=\"False\" Frozen=\"False\" DisplayIndex=\"5\" Width=\"232\"></Column>" +
                "</ColumnStyle>" +
                "</Style>";
            dataTreeGridView1.exportType = VELVETRO.ExportTypeENUM.ExportTypeToXML;
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsIsVisible = false;
            dataTreeGridView1.exportCheckBoxExportSelectedRecordsValue = false;
            dataTreeGridView1.exportCheckBoxShowExportFileIsVisible = false;
            dataTreeGridView1.exportCheckBoxShowExportFileValue = false;
            // The adapter is passed by ref so the grid can fill it in against the interface
            // database connection.
            dataTreeGridView1.SetDataSourse(SystemLessonsDataTable, MyORIS_Interface.InterfaceDBConnection, ref InterfaceDBDataAdapter, InterfaceDBFieldDescriptionTable, "", Name, MyORIS_Interface, "", "", toolStripAction, toolStripTools, null, "");
            // These two handlers show a hand cursor only over Play cells that have a lesson link.
            dataTreeGridView1.treeGridView1.CellMouseMove += DataGrideView_CellMouseMove;
            dataTreeGridView1.treeGridView1.CellMouseLeave += DataGrideView_CellMouseLeave;
            // Starts with the tree collapsed; AfterRefreshGrid collapses it again after each
            // refresh.
            dataTreeGridView1.CollapsAll();
            TranslateMDIForm();
            Cursor.Current = Cursors.Default;
        }

        private void DataGrideView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The hand cursor appears only when the column is Play and the row's LessonURL is
            // non-empty; every other cell gets the default cursor.
            if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Play" && 
                dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells["LessonURL"].Value.ToString() != "")
            {
                dataTreeGridView1.treeGridView1.Cursor = Cursors.Hand;
            }
            else
            {
                dataTreeGridView1.treeGridView1.Cursor = Cursors.Default;
            }
        }
        private void DataGrideView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            dataTreeGridView1.treeGridView1.Cursor = Cursors.Default;
        }

        private bool ReadXMLFile()
        {
            // Imports the language's lesson file into a DataSet. It returns true after replacing
            // and decorating the table, and false when the import fails, which callers use to skip
            // refreshing the grid.
            System.Data.DataSet DS = new System.Data.DataSet();

            bool IsRead = false;
            if (MyORIS_Interface.LanguageAbreviation == "ka-GE")
            {
                IsRead = MyImportData.ImportDataSet(MyORIS_Interface, ref DS, VELVETRO.ExportTypeENUM.ExportTypeToXML, "JaldaDorLessons.XML");
            }
            else
            {
                IsRead = MyImportData.ImportDataSet(MyORIS_Interface, ref DS, VELVETRO.ExportTypeENUM.ExportTypeToXML, "JaldaDorLessonsEn.XML");
            }
            if (IsRead == true)
            {
                if (DS.Tables[0].Rows.Count != 0)
                {
                    // Sorts by ID into a new table, so rows stored with IDs 3, 1, 2 come out as 1,
                    // 2, 3.
                    SystemLessonsDataTable = DS.Tables[0].Select("", "[ID]").CopyToDataTable();
                }
                else
                {
                    // CopyToDataTable throws on an empty row set, so an empty first table is used
                    // as it is.
                    SystemLessonsDataTable = DS.Tables[0];
                }

            }
            else
            {
                // On a failed read the current table is kept; only a table with no columns gets
                // the six-column schema, so the grid can still bind to it.
                if (SystemLessonsDataTable.Columns.Count == 0)
                {
                    SystemLessonsDataTable.Columns.Add("ID", typeof(Int32));
                    SystemLessonsDataTable.Columns.Add("ParentID", typeof(Int32));
                    SystemLessonsDataTable.Columns.Add("Level", typeof(Int32));
                    SystemLessonsDataTable.Columns.Add("Play", typeof(Image));
                    SystemLessonsDataTable.Columns.Add("Comment", typeof(String));
                    SystemLessonsDataTable.Columns.Add("LessonURL", typeof(String));
                }
                return false;
            }
            // Play images are set only after a successful read; the failure path returns before
            // reaching this.
            SetImage();
            return true;
        }

        /// <summary>
        /// Rebuilds the Play column from LessonURL: the first image for rows with a link and DBNull
        /// for the rest. Export writes Play as DBNull, so the images come only from here and from
        /// AfterUpdate.
        /// </summary>
        private void SetImage()
        {

            foreach (DataRow MyRow in SystemLessonsDataTable.Rows)
            {
                if (MyRow["LessonURL"].ToString() != "")
                {
                    MyRow["Play"] = imageList1.Images[0];
                }
                else
                {
                    MyRow["Play"] = DBNull.Value;
                }
            }
            return;
        }


        public void TranslateMDIForm()
        {
            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null);
        }

        private void FormLessons_Load(object sender, EventArgs e)
        {
            // The tracker and the bold font are created here, so the closing, download and
            // formatting handlers that use them depend on Load having run.
            _dirtyTracker = new ClassFormDirtyTracker(this);
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            this.BoldFont = new Font(this.dataTreeGridView1.Font, FontStyle.Bold);
        }

        private void FormLessons_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When there are unsaved edits and the user declines the confirmation, closing is
            // cancelled and nothing is saved.
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
            {
                e.Cancel = true; return;
            }
            // Form options and grid style are saved and the dirty flag is cleared only when the
            // close goes ahead.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            this.dataTreeGridView1.SaveGridStyle();
            this._dirtyTracker.IsDirty = false;
        }
        // It is events for download ------------------------------
        private void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
        {
            // Forwards the list download's percentage to the shared progress display.
            MyORIS_Interface.Progress(e.ProgressPercentage);
        }

        private void DownloadFileCallbackCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Cleared first so a new download can start even if the file handling below fails.
            ProgressStarted = false;
            MyORIS_Interface.ProgressFinish();
            try
            {
                if (e.Error == null && !e.Cancelled)
                {
                    // On success the copy in the startup folder is replaced: File.Move fails when
                    // the destination exists, so the old file is deleted first. File.Delete does
                    // not throw for a missing file.
                    string source_file = Application.StartupPath;
                    System.IO.File.Delete(source_file + @"\" + Path.GetFileName(NewsFile));
                    System.IO.File.Move(NewsFile, source_file + @"\" + Path.GetFileName(NewsFile));
                }
            }
            catch
            { }
            MyORIS_Interface.ProgressFinish();
            this.Cursor = Cursors.Default;
            // The list is reread whether or not the download succeeded; the grid is refreshed only
            // when that read succeeds.
            if (ReadXMLFile())
            {
                dataTreeGridView1.RefreshGrid();
            }
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Play holds images derived from LessonURL, so direct edits to it are rejected.
            if (e.ColumnName == "Play")
            {
                e.Cancel = true;
            }
        }

        #region Event Handling

        #region Event Handling Menu Items
        /// <summary>
        /// Each menu item and its matching toolbar button call the same grid method.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }
        #endregion

        #region Event Handling Menu Items
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }
        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }
        #endregion

        #region Event Handling Menu Items
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }
        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }
        #endregion

        #region Event Handling Tool Strip Items
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        #endregion
        #region Event Handling Menu Items
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        #endregion

        #region Event Handling Menu Items
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        #endregion

        #region Event Handling Tool Strip Items
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        #endregion
        #region Event Handling Menu Items
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        #endregion

        #region Event Handling Menu Items
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        #endregion

        #region Event Handling Tool Strip Items
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            exportDate();
        }
        #endregion
        #region Event Handling Menu Items
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportDate();
        }
        #endregion

        private void exportDate()
        {
            // The tree is expanded before the export form opens and collapsed after it closes; the
            // suggested name follows the same language split as ReadXMLFile.
            dataTreeGridView1.ExpandAll();
            if (MyORIS_Interface.LanguageAbreviation == "ka-GE")
            {
                dataTreeGridView1.ShowFormExport("JaldaDorLessons");
            }
            else
            {
                dataTreeGridView1.ShowFormExport("JaldaDorLessonsEn");
            }
            dataTreeGridView1.CollapsAll();
        }

        #region Event Handling Menu Items
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        #endregion
        #region Event Handling Tool Strip Items
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        #endregion

        #endregion

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            // Does nothing while any download is running, or when there are unsaved edits the user
            // does not agree to lose.
            if (ProgressStarted) return;
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text)) return;
            Cursor = Cursors.WaitCursor;
            string source_file = Application.StartupPath;
            Uri uri;
            if (MyORIS_Interface.LanguageAbreviation == "ka-GE")
            {
                uri = new Uri("http://lessons.example/Downloads/OA/JaldaDorLessons.XML");
            }
            else
            {
                uri = new Uri("http://lessons.example/Downloads/OA/JaldaDorLessonsEn.XML");
            }
            try
            {
                MyORIS_Interface.ProgressStart(100, MyVELVETRO_Tools.TranslateString("<T>Download list of video lessons from internet</T>", MyORIS_Interface, "BralaDex"));
                // Downloads into the Temp path in NewsFile; DownloadFileCallbackCompleted later
                // moves the file and reloads the list.
                Client.DownloadFileAsync(uri, NewsFile);
                // Set only after DownloadFileAsync returns without throwing. On an exception,
                // progress and cursor are restored and the error text is shown instead.
                ProgressStarted = true;
            }
            catch (Exception pException)
            {
                MyORIS_Interface.ProgressFinish();
                this.Cursor = Cursors.Default;
                MessageBox.Show(pException.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            dataTreeGridView1.CollapsAll();
        }

        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancels the grid's own insert; this handler builds and adds the row itself.
            e.Cancel = true;
            int ParentID = 0;
            int ID = 0;
            int Level = 0;

            // With no current row (RowIndex -1), the new row gets ParentID 0 and Level 0.
            if (e.RowIndex != -1)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["ID"].ToString());
                ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["ParentID"].ToString());
                Level = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Level"].ToString());
            }
            // A sibling copies the current row's ParentID and Level, while a child uses the
            // current ID as its ParentID and Level plus one. For current ID 5, ParentID 2, Level
            // 1, a sibling gets ParentID 2 and Level 1, and a child gets ParentID 5 and Level 2.
            if (e.AddChild == false)
            {
                DataRow MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                MyRow["ID"] = GetMaxID();
                MyRow["ParentID"] = ParentID;
                MyRow["Level"] = Level;
                MyRow["Comment"] = @"";
                dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                // AcceptChanges marks the new row as unchanged in the table.
                dataTreeGridView1.SourceDataTable.AcceptChanges();
            }
            else
            {
                DataRow MyRow = dataTreeGridView1.SourceDataTable.NewRow();
                Level++;
                MyRow["ID"] = GetMaxID();
                MyRow["ParentID"] = ID;
                MyRow["Level"] = Level;
                MyRow["Comment"] = @"";
                dataTreeGridView1.SourceDataTable.Rows.Add(MyRow);
                dataTreeGridView1.SourceDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Scans every row for the largest ID and returns one more: IDs 1, 4, 2 give 5, and an
        /// empty table gives 1.
        /// </summary>
        private int GetMaxID()
        {
            int ID = 0;
            foreach (DataRow MyRow in dataTreeGridView1.SourceDataTable.Rows)
            {
                if (int.Parse(MyRow["ID"].ToString()) > ID)
                {
                    ID = int.Parse(MyRow["ID"].ToString());
                }
            }
            ID++;
            return ID;
        }

        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Play images are rebuilt and the form's own table is supplied, so a refresh after
            // ReadXMLFile shows the newly read list.
            SetImage();
            e.pDatatable = SystemLessonsDataTable;
        }

        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            // Recomputes Play for the edited row, so adding or clearing its LessonURL shows or
            // removes the play icon.
            DataRow r = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
            if (r["LessonURL"].ToString() != "")
            {
                r["Play"] = imageList1.Images[0];
            }
            else
            {
                r["Play"] = DBNull.Value;
            }
        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Rows without a LessonURL are drawn bold. Any exception, such as one from a null
                // cell value, is ignored and leaves the default style.
                DataGridViewRow workingRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];

                // here if not found lesson
                if (workingRow.Cells["LessonURL"].Value.ToString() == "")
                {
                    e.CellStyle.Font = this.BoldFont;
                }
            }
            catch
            { }
        }

        private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
        {
            // Only clicks in the Play column are handled; any other column returns at once.
            if (dataTreeGridView1.CurrentColumnIndex != MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, "Play"))
            {
                return;
            }
            // During any download the click only shows a translated warning.
            if(ProgressStarted == true)
            {
                System.Windows.Forms.MessageBox.Show( MyVELVETRO_Tools.TranslateString("<T>Wait please!</T>\n\n<T>Dowload from internet is in progress.</T>", MyORIS_Interface, "BralaDex"),
                    MyVELVETRO_Tools.TranslateString("Attention!", MyORIS_Interface, "BralaDex"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            GridRowIndex = dataTreeGridView1.CurrentRowIndex;
            GridDatatableRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            if (GridDatatableRowIndex == -1)
            {
                return;
            }
            if (dataTreeGridView1.treeGridView1.Rows[GridDatatableRowIndex].Cells["LessonURL"].Value.ToString() != "")
            {
                // The local file name is the text after the last '/'; a link with no '/' is
                // ignored.
                int LastIndex = dataTreeGridView1.treeGridView1.Rows[GridDatatableRowIndex].Cells["LessonURL"].Value.ToString().LastIndexOf('/');
                if (LastIndex == -1)
                {
                    return;
                }
                string source_file = Application.StartupPath;
                WMVFileName = dataTreeGridView1.treeGridView1.Rows[GridDatatableRowIndex].Cells["LessonURL"].Value.ToString().Substring(LastIndex + 1);
                // The name must not be empty or only dots, must have no invalid file-name
                // characters and must end in .wmv in any case. For example, "../" leaves an empty
                // name and "notes.txt" fails the extension check, so both return.
                if (WMVFileName.Trim('.').Length == 0 || WMVFileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || !Path.GetExtension(WMVFileName).Equals(".wmv", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                NewsFile2 = source_file + @"\Temp\" + WMVFileName;
                // A cached non-empty file is opened at once without downloading. A zero-length
                // file is deleted and then downloaded again.
                if (System.IO.File.Exists(NewsFile2) == true)
                {
                    long FileLength = new System.IO.FileInfo(NewsFile2).Length;
                    if (FileLength != 0)
                    {
                        RunVideo();
                        return;
                    }
                    else
                    {
                        System.IO.File.Delete(NewsFile2);
                    }

                }
                if (ProgressStarted == true)
                {
                    return;
                }
                // The progress label is the translated prefix followed by the row's Comment text.
                ProgressLable = MyVELVETRO_Tools.TranslateString("<T>Download</T>. <T>Video lessons</T>: ", MyORIS_Interface, "BralaDex") + dataTreeGridView1.treeGridView1.Rows[GridDatatableRowIndex].Cells["Comment"].Value.ToString();
                MyORIS_Interface.ProgressStart(100, ProgressLable);
                Cursor = Cursors.WaitCursor;
                Uri uri = new Uri(dataTreeGridView1.treeGridView1.Rows[GridDatatableRowIndex].Cells["LessonURL"].Value.ToString());
                WebClient Client2 = new WebClient();

                // It is hereri for downloading -------------------------

                Client2 = new WebClient();
                Client2.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCallbackCompleted2);
                Client2.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressCallback2);
                try
                {
                    // Shows the second image on the row while it downloads;
                    // DownloadFileCallbackCompleted2 puts the first image back on all linked rows.
                    dataTreeGridView1.SourceDataTable.Rows[GridRowIndex]["Play"] = imageList1.Images[1];
                    Client2.DownloadFileAsync(uri, NewsFile2);
                    ProgressStarted = true;
                }
                catch (Exception pException)
                {
                    MyORIS_Interface.ProgressFinish();
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(pException.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

            }
        }
        private void RunVideo()
        {
            try
            {
                // Opens the file at NewsFile2 with the process start defaults; an exception is
                // shown as a message instead of being thrown.
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = NewsFile2;
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }
        }

        private void DownloadProgressCallback2(object sender, DownloadProgressChangedEventArgs e)
        {
            MyORIS_Interface.Progress(e.ProgressPercentage);
            // Opens the video at most once per download, while the file is still arriving. For
            // callbacks at 0, 1 and 2 percent, it opens at 2 percent if the file exists by then.
            if (VideoAlreadyRuning) return;
            if (e.ProgressPercentage > 1)
            {
                if (System.IO.File.Exists(NewsFile2) == true)
                {
                    VideoAlreadyRuning = true;
                    RunVideo();
                }
            }
        }


        private void DownloadFileCallbackCompleted2(object sender, AsyncCompletedEventArgs e)
        {
            // Both flags are reset so the next click can start a new download and open its video.
            VideoAlreadyRuning = false;
            ProgressStarted = false;
            MyORIS_Interface.ProgressFinish();
            this.Cursor = Cursors.Default;
            // A failed or cancelled download's partial file is deleted; otherwise the click
            // handler would treat it as a cached non-empty file and play it.
            if (e.Error != null || e.Cancelled)
            {
                try { System.IO.File.Delete(NewsFile2); } catch { }
            }
            // Puts the first image back on every linked row, undoing the downloading icon; the
            // loop stops at the first row where the assignment throws.
            if (GridDatatableRowIndex != -1)
            {
                for (int Index = 0; Index < dataTreeGridView1.SourceDataTable.Rows.Count; Index++)
                {
                    if (dataTreeGridView1.SourceDataTable.Rows[Index]["LessonURL"].ToString() != "")
                    {
                        try
                        {
                            dataTreeGridView1.SourceDataTable.Rows[Index]["Play"] = imageList1.Images[0];
                        }
                        catch
                        {
                            break;
                        }
                    }
                }
            }

        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Exports a copy with Play cleared, so images are not written to the file and the
            // grid's table keeps its icons.
            DataTable dt = dataTreeGridView1.SourceDataTable.Copy();
            for (int I = 0; I < dt.Rows.Count; I++)
            {
                dt.Rows[I]["Play"] = DBNull.Value;
            }
            e.DataTableForExport = dt;
            // Marks the form clean, so closing after an export asks for no confirmation.
            _dirtyTracker.IsDirty = false;
        }

        private void dataTreeGridView1_AfterExport(object sender, AfterExportArgs e)
        {
            // Stores the exported file's name under the CurrentExportImport setting for this form.
            MyVELVETRO_Tools.SetSetting("CurrentExportImport", this.Name, e.ExportFileName, MyORIS_Interface);
        }



    }
}
#pragma warning restore IDE1006, IDE0017, IDE0019, IDE0028, CA1031, CA1303, CA1416
