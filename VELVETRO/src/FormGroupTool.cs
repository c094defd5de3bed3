/*
 * Edits a grouping definition for an existing grid: each column of the caller's DataGridView
 * becomes a row of _DataTable, where the user picks a group type and a function from localized
 * combo lists. The grid runs in virtual mode, reading cells from _DataTable in CellValueNeeded.
 * Combo changes are written back by Combo_SelectedIndexChanged, which then regenerates the SQL and
 * the group XML through VELVETRO_Tools. _GroupXML is what moves between the form and its stores:
 * file, database style dialog, clipboard, and the per-style setting read in init and written on
 * closing. The constructor chosen decides whether SQL Server or SQL Server Compact is used.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Resources;
using GalmeBex;
using OA_BusinessObject;

namespace VELVETRO
{
    /// <summary>
    /// Public fields expose the working state of the dialog; once FormClosed has run, the three
    /// table fields hold null.
    /// </summary>
    public class FormGroupTool : Form
    {
        /// <summary>
        /// Builds the group SQL and XML, reads and writes settings and holds the localized group
        /// type and function lists; it is disposed in FormClosed together with the other three
        /// helper instances.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Runs the record count query on the Compact connection in toolStripButton2_Click.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyGalmeBex = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// The grid's current combo editing control, captured in
        /// dataGridView1_EditingControlShowing so that its selection change can be handled.
        /// </summary>
        private ComboBox Combo;

        private OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// Public copy of the flag that FormLoadSaveStyle reports after either database menu
        /// action.
        /// </summary>
        public bool StyleHasBeenChenged = false;
        /// <summary>
        /// Set by the constructor overload: exactly one of IsDBCe and IsDB is true, matching which
        /// of the two connection fields is filled.
        /// </summary>
        private bool IsDBCe = false;
        private bool IsDB = true;
        private SqlConnection _Connection;
        private SqlCeConnection _CeConnection;
        private string _StyleName;

        /// <summary>
        /// Comma-separated field names whose rows HideRows hides; an empty or blank string leaves
        /// every row visible.
        /// </summary>
        private string FieldsNotVisible = "";

        /// <summary>
        /// CellValueNeeded reads these rows by column name, but Combo_SelectedIndexChanged writes
        /// by grid column index, so table column 0 must be Group type and column 2 must be
        /// Function.
        /// </summary>
        public DataTable _DataTable;
        public DataTable _SourceTable;
        public DataTable _FieldTable;

        private string _TableName = "";
        /// <summary>
        /// Last generated or typed SQL; SQLString_TextChanged keeps it equal to the SQL box text.
        /// </summary>
        private string _SQL_String;
        /// <summary>
        /// When true the SQL box is editable and its text is kept instead of regenerated;
        /// XML_To_Grid restores it from the group XML.
        /// </summary>
        public bool _SQLManual;
        public string _GroupXML;
        /// <summary>
        /// Turned into a WHERE clause by GetWHERE_From_FilterXML each time SQL is generated; only
        /// the constructors assign it.
        /// </summary>
        public string _FilterXML;

        private ColumnEditTypeENUM ColumnEditType;

        private string DLLName = "";

        private bool FieldLineIsComplex = false;

        private SqlDataAdapter _DataAdapter;
        private SqlCeDataAdapter _CeDataAdapter;

        /// <summary>
        /// The caller's grid; only its columns are read, in FillDataField.
        /// </summary>
        private DataGridView _dataGridView;

        /// <summary>
        /// showColums inserts these columns at indices 0 to 5, and CellValueNeeded,
        /// Combo_SelectedIndexChanged and ResizeLastColumn rely on exactly those positions.
        /// </summary>
        private DataGridViewComboBoxColumn ColmGroupType = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn ColmColumnName = new DataGridViewTextBoxColumn();
        private DataGridViewComboBoxColumn ColmFunction = new DataGridViewComboBoxColumn();
        private DataGridViewTextBoxColumn ColmField = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn ColmGroupTypeIndex = new DataGridViewTextBoxColumn();
        private DataGridViewTextBoxColumn ColmFunctionIndex = new DataGridViewTextBoxColumn();

        private Rectangle dragBoxFromMouseDown;
        private int rowIndexFromMouseDown;
        private int rowIndexOfItemUnderMouseToDrop;
        private int rowIndexFromMouseMove;
        private Font fnt;

        private VELVETRO_Tools MyTools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        private System.Resources.ResourceManager LocRM;

        private DPCCstruct DPCC = new DPCCstruct();

        /// <summary>
        /// Stays false until init finishes, so ConstructGroup does not build XML from a half-filled
        /// table during setup.
        /// </summary>
        private bool FormAlreadyActivated = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openGridStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveGridStyleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem loadFromDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateDatabaseStyleToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private OUQuickSearch ouQuickSearch1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripEnableSQLUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopySQL;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.RichTextBox SQLString;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.RichTextBox richTextBoxXML;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonCopy;
        private System.Windows.Forms.ToolStripMenuItem forMacroCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem loadFromClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToClipboardToolStripMenuItem;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonFilter;

        /// <summary>
        /// Opens the tool against SQL Server. The database, style name and group XML are stored
        /// before init, because init reads them. InitializeComponent runs first because init works
        /// on the controls.
        /// </summary>
        public FormGroupTool(OA_BusinessObject.DataBase pActiveDatabase, string pSourceTableName, DataTable pSourceTable, DataTable pFieldTable, DataGridView pdataGridView, string pGroupXML, string pFilterXML, string pStyleName, SqlConnection pConnection, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible, string pDLLName, DPCCstruct pDPCC)
        {
            ActiveDatabase = pActiveDatabase;
            IsDBCe = false;
            IsDB = true;
            _GroupXML = pGroupXML;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            _Connection = pConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            DPCC = pDPCC;

            InitializeComponent();

            this.ShowInTaskbar = false;

            FieldsNotVisible = pFieldsNotVisible;
            DLLName = pDLLName;
            _TableName = pSourceTableName;
            _SourceTable = pSourceTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;

            init();

        }

        /// <summary>
        /// Same as the SQL Server overload, but it stores a Compact connection and swaps the values
        /// of IsDBCe and IsDB.
        /// </summary>
        public FormGroupTool(OA_BusinessObject.DataBase pActiveDatabase, string pSourceTableName, DataTable pSourceTable, DataTable pFieldTable, DataGridView pdataGridView, string pGroupXML, string pFilterXML, string pStyleName, SqlCeConnection pConnection, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible, string pDLLName, DPCCstruct pDPCC)
        {
            ActiveDatabase = pActiveDatabase;
            IsDBCe = true;
            IsDB = false;
            _GroupXML = pGroupXML;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            _CeConnection = pConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            DPCC = pDPCC;

            InitializeComponent();

            _TableName = pSourceTableName;
            _SourceTable = pSourceTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            FieldsNotVisible = pFieldsNotVisible;
            DLLName = pDLLName;

            init();
        }

        /// <summary>
        /// The order is required: the table is created and filled before showColums sets the row
        /// count from it. XML_To_Grid then applies the stored choices to those rows, HideRows walks
        /// the finished grid, and the activation flag is set last.
        /// </summary>
        private void init()
        {
            this.ShowInTaskbar = false;

            // The key matches the one FormClosing writes, so the group last used for this style
            // and database replaces the XML passed in.
            if (ActiveDatabase != null) 
                _GroupXML = MyVELVETRO_Tools.GetSetting("CurrentGroup", _StyleName + "/" + ActiveDatabase.DatabaseName, _GroupXML, MyDORVOTRO_Interface, true);
        

            LocRM = MyTools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);

            CreateDataField();
            FillDataField();

            showColums();
            XML_To_Grid();

            HideRows();

            // Paired with SaveFormOptionsInToUI in FormClosing; both calls are keyed by the form's
            // Name.
            MyTools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            this.FormAlreadyActivated = true;
        }

        /// <summary>
        /// Grid row i is read from table row i. This holds because showColums sets RowCount to the
        /// table's row count and rows are never reordered here.
        /// </summary>
        private void HideRows()
        {
            if (FieldsNotVisible.Trim() == "")
                return;
            string[] managedFields = FieldsNotVisible.Split(new char[] { ',' });
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                // Names are split on commas with no trimming and compared exactly, so "A,B" hides
                // fields A and B, while "A, B" looks for " B".
                if (FieldExistsInLimitationList(_DataTable.Rows[i]["Field"].ToString(), managedFields))
                {
                    dataGridView1.Rows[i].Visible = false;
                }
            }
        }


        /// <summary>
        /// Linear, exact and case-sensitive search; it returns false for an empty list.
        /// </summary>
        private bool FieldExistsInLimitationList(string FieldName, string[] lFieldsManaged)
        {
            if (lFieldsManaged.Length > 0)
            {
                for (int i = 0; i < lFieldsManaged.Length; i++)
                {
                    if (lFieldsManaged[i] == FieldName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void CreateDataField()
        {
            _DataTable = new DataTable();
            MyVELVETRO_Tools.CreateGroupDataField(ref _DataTable);
        }

        /// <summary>
        /// Adds rows in the caller's on-screen column order: for each display position it scans all
        /// columns for the one with that DisplayIndex. For example, Code with DisplayIndex 1 and
        /// Name with DisplayIndex 0 give rows Name, then Code.
        /// </summary>
        private void FillDataField()
        {
            for (int i = 0; i < _dataGridView.ColumnCount; i++)
            {
                for (int j = 0; j < _dataGridView.ColumnCount; j++)
                {
                    if (_dataGridView.Columns[j].DisplayIndex == i)
                    {
                        // The four values fill the first four table columns in order: empty group
                        // type, header text as column name, empty function, and the column's Name
                        // as field.
                        _DataTable.Rows.Add("", _dataGridView.Columns[j].HeaderText, "", _dataGridView.Columns[j].Name);
                        break;
                    }
                }
            }
        }

        public void showColums()
        {
            fnt = new Font(dataGridView1.Font.Name, dataGridView1.Font.Size, FontStyle.Regular, GraphicsUnit.Point);

            // Hides the database menu items when neither connection kind was set.
            if ((IsDBCe == false) & (IsDB == false))
            {
                loadFromDatabaseToolStripMenuItem.Visible = false;
                updateDatabaseStyleToolStripMenuItem.Visible = false;
            }

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = false;
            dataGridView1.ColumnHeadersVisible = true;
            dataGridView1.RowHeadersVisible = false;

            // Virtual mode: the grid stores no cell values and asks CellValueNeeded for them, so
            // table changes appear after a Refresh.
            dataGridView1.VirtualMode = true;
            dataGridView1.AllowDrop = true;


            // Must run before the combo items are added from GroupTypeItemsLoc and
            // GroupFunctionLoc below.
            MyVELVETRO_Tools.FillGroupTypes(MyDORVOTRO_Interface);
            ColmGroupType.FlatStyle = FlatStyle.Standard;
            ColmGroupType.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            ColmGroupType.Items.AddRange(MyVELVETRO_Tools.GroupTypeItemsLoc);
            this.dataGridView1.Columns.Insert(0, ColmGroupType);
            this.dataGridView1.Columns[0].Name = MyVELVETRO_Tools.TranslateString("Group type", MyDORVOTRO_Interface, "VELVETRO");
            this.dataGridView1.Columns.Insert(1, ColmColumnName);
            this.dataGridView1.Columns[1].Name = MyVELVETRO_Tools.TranslateString("Column name", MyDORVOTRO_Interface, "VELVETRO");
            this.dataGridView1.Columns[1].Width = 300;
               
            ColmFunction.FlatStyle = FlatStyle.Standard;
            ColmFunction.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            ColmFunction.Items.AddRange(MyVELVETRO_Tools.GroupFunctionLoc);
            this.dataGridView1.Columns.Insert(2, ColmFunction);
            this.dataGridView1.Columns[2].Name = MyVELVETRO_Tools.TranslateString("Function", MyDORVOTRO_Interface, "VELVETRO");

            // Field and the two index columns are hidden; they keep grid indices 3 to 5 aligned
            // with the table columns of the same names.
            this.dataGridView1.Columns.Insert(3, ColmField);
            this.dataGridView1.Columns[3].Name = "Field";
            this.dataGridView1.Columns[3].Visible = false;

            this.dataGridView1.Columns.Insert(4, ColmGroupTypeIndex);
            this.dataGridView1.Columns[4].Name = "GroupTypeIndex";
            this.dataGridView1.Columns[4].Visible = false;
            this.dataGridView1.Columns.Insert(5, ColmFunctionIndex);
            this.dataGridView1.Columns[5].Name = "FunctionIndex";
            this.dataGridView1.Columns[5].Visible = false;

            dataGridView1.ColumnCount = 6;

            dataGridView1.Columns[1].ReadOnly = true;

            // One grid row per table row; virtual mode fetches their values on demand.
            dataGridView1.RowCount = _DataTable.Rows.Count;

            // EditOnEnter opens the combo editor as soon as a cell gets focus, which raises
            // EditingControlShowing and so hooks Combo_SelectedIndexChanged.
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;

            toolStripEnableSQLUpdate.Checked = _SQLManual;

            ResizeLastColumn();

            // Starts on the read-only Column name cell of the first row.
            dataGridView1.CurrentCell = dataGridView1[1, 0];

        }

        /// <summary>
        /// Maps the grid column index to the table column of the same meaning; an index outside 0
        /// to 5 leaves e.Value unset.
        /// </summary>
        private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
                e.Value = _DataTable.Rows[e.RowIndex]["Group type"];
            else
            {
                if (e.ColumnIndex == 1)
                    e.Value = _DataTable.Rows[e.RowIndex]["Column name"];
                else
                {
                    if (e.ColumnIndex == 2)
                        e.Value = _DataTable.Rows[e.RowIndex]["Function"];
                    else
                    {
                        if (e.ColumnIndex == 3)
                            e.Value = _DataTable.Rows[e.RowIndex]["Field"];
                        else
                        {
                            if (e.ColumnIndex == 4)
                                e.Value = _DataTable.Rows[e.RowIndex]["GroupTypeIndex"];
                            else
                            {
                                if (e.ColumnIndex == 5)
                                    e.Value = _DataTable.Rows[e.RowIndex]["FunctionIndex"];
                            }

                        }

                    }

                }

            }
        }

        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is carriage return, so Enter closes the dialog with an OK result.
            if (e.KeyChar == 13)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
                return;
            }
            // Alt+X runs the same action as the clear button.
            if ((e.Alt == true) & (e.KeyCode == Keys.X))
            {
                toolStripButton1.PerformClick();
            }
            // Return is kept out of the quick search, because KeyPress handles it.
            if (e.KeyCode == Keys.Return)
                return;

            // Every other key goes to the quick-search control, together with the grid and the
            // source table.
            ouQuickSearch1.KeyDownAnalizer(e.KeyCode, null, dataGridView1, ref _SourceTable, 2, e.Control, false);
        }


        /// <summary>
        /// Clears every group type and function choice, including both hidden indices, empties
        /// the SQL box and rebuilds the XML. The current cell is saved first and put back after the refresh,
        /// so the cursor stays where it was.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            int curRow = dataGridView1.CurrentCell.RowIndex;
            int curCol = dataGridView1.CurrentCell.ColumnIndex;

            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                _DataTable.Rows[i]["Group type"] = "";
                _DataTable.Rows[i]["Function"] = "";
                _DataTable.Rows[i]["GroupTypeIndex"] = DBNull.Value;
                _DataTable.Rows[i]["FunctionIndex"] = DBNull.Value;
            }
            SQLString.Text = "";
            richTextBoxXML.Text = "";
            // The SQL box is already empty here, so the rebuilt XML carries no SQL; the SQL itself
            // is not regenerated.
            ConstructGroup();
            dataGridView1.Refresh();
            dataGridView1.CurrentCell = dataGridView1.Rows[curRow].Cells[curCol];

        }

        private void FormGroupTool_Resize(object sender, EventArgs e)
        {
            // The font scaling at the end of InitializeComponent resizes the form (under Mono, or where the
            // font differs from the designer's) before init() has inserted the columns.
            if (dataGridView1.ColumnCount > 2)
                ResizeLastColumn();
        }


        /// <summary>
        /// Column 2 is the last visible column, because 3 to 5 are hidden. It gets the grid width
        /// minus columns 0 and 1, the grid's child control at index 1, and 3 pixels. For example,
        /// 581 - 100 - 300 - 17 - 3 gives 161.
        /// </summary>
        private void ResizeLastColumn()
        {
            dataGridView1.Columns[2].Width = dataGridView1.Width - dataGridView1.Columns[0].Width - dataGridView1.Columns[1].Width - dataGridView1.Controls[1].Width - 3;
        }


        private void FormGroupTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored under the same key that init reads, so the next opening for this style and
            // database starts from this group.
            if (ActiveDatabase != null)
                MyVELVETRO_Tools.SetSetting("CurrentGroup", _StyleName + "/" + ActiveDatabase.DatabaseName, _GroupXML, MyDORVOTRO_Interface);

            MyTools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

        }

        /// <summary>
        /// GetExportFile supplies the folder and file name last used for this style's group.
        /// </summary>
        private void openGridStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string _File;
            _File = GetExportFile();

            openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(_File);
            openFileDialog1.Title = "Open Dorvotro Accounting group";
            openFileDialog1.FileName = System.IO.Path.GetFileName(_File);
            openFileDialog1.Filter = "Group|*.OAGroup";

            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                _GroupXML = System.IO.File.ReadAllText(openFileDialog1.FileName);
            }
            else
            {
                return;
            }

            // The path is stored only after a file was read; cancelling returns before this point.
            MyVELVETRO_Tools.SetSetting("CurrentExportImport", _StyleName + "/GroupFile", openFileDialog1.FileName, MyDORVOTRO_Interface);

            XML_To_Grid();
            // In manual mode the SQL from the loaded XML is kept and shown on the SQL tab;
            // otherwise it is regenerated from the loaded choices.
            if (_SQLManual == true)
            {
                tabControl1.SelectedTab = tabPage2;
            }
            else
            {
                CreateGroupSQL();
            }
            dataGridView1.Refresh();
        }


        private void XML_To_Grid()
        {
            toolStripDropDownButtonCopy.Visible = false;

            // Fills the row choices and may replace the SQL, the manual flag, the style name and
            // the table name, all of which are passed by reference.
            MyVELVETRO_Tools.GroupXML_ToGroupDataTable(_GroupXML, ref _DataTable, ref _SQL_String, ref _SQLManual, ref _StyleName, ref _TableName);

            SQLString.Text = _SQL_String;
            toolStripEnableSQLUpdate.Checked = _SQLManual;
            // The SQL box is editable only in manual mode.
            SQLString.ReadOnly = !_SQLManual;
            SQLString.Enabled = true;

            if (_GroupXML != null)
                richTextBoxXML.Text = _GroupXML.ToString();
            else
                richTextBoxXML.Text = "";
        }

        /// <summary>
        /// Builds the path offered by the file dialogs. If the stored value is a bare name such as
        /// Sales, its directory part is empty, so the result becomes StartupPath\DataExport\Sales,
        /// creating that folder if it is missing.
        /// </summary>
        private string GetExportFile()
        {
            string _File;
            string _Folder = "";
            _File = MyVELVETRO_Tools.GetSetting("CurrentExportImport", _StyleName + "/GroupFile", _StyleName, MyDORVOTRO_Interface, true);
            _Folder = Path.GetDirectoryName(_File);
            if (_Folder == "")
            {
                _Folder = System.Windows.Forms.Application.StartupPath + "\\DataExport";
                if (Directory.Exists(_Folder) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(_Folder);
                    }
                    catch
                    {
                        // If the export folder cannot be created, the process's current directory
                        // is used instead.
                        _Folder = Directory.GetCurrentDirectory();
                    }
                }
                _File = _Folder + "\\" + _File;
            }
            return _File;
        }

        private void saveGridStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string _File;
            _File = GetExportFile();

            saveFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(_File);
            saveFileDialog1.Title = "Save Dorvotro Accounting group";
            saveFileDialog1.FileName = System.IO.Path.GetFileName(_File);
            saveFileDialog1.Filter = "Group|*.OAGroup";

            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {

                // Stores the chosen path for the next dialog, then writes the current XML text
                // unchanged to that file.
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", _StyleName + "/GroupFile", saveFileDialog1.FileName, MyDORVOTRO_Interface);

                using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
                {
                    sw.Write(_GroupXML);
                }
            }
        }

        private void loadFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLoadSaveStyle fWork;

            // The connection is picked by the database's compact flag. A non-compact database
            // without IsDB set returns without showing a dialog.
            if (ActiveDatabase.isDBCompactEdition)
                fWork = new FormLoadSaveStyle(false, StyleTypeENUM.Group, _StyleName, _GroupXML, _CeConnection, MyDORVOTRO_Interface);
            else
            {
                if (IsDB == true)
                {
                    fWork = new FormLoadSaveStyle(false, StyleTypeENUM.Group, _StyleName, _GroupXML, _Connection, MyDORVOTRO_Interface);
                }
                else
                    return;
            }
            if (fWork.ShowDialog() == DialogResult.OK)
            {
                // StyleForLoad holds the XML picked in the dialog.
                _GroupXML = fWork.StyleForLoad;
                XML_To_Grid();
                if (_SQLManual == true)
                {
                    tabControl1.SelectedTab = tabPage2;
                }
                else
                {
                    CreateGroupSQL();
                }
                dataGridView1.Refresh();
            }
            // Copied whether or not the dialog ended with OK.
            StyleHasBeenChenged = fWork.StyleHasBeenChenged;
        }

        private void updateDatabaseStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLoadSaveStyle fWork;
            if (ActiveDatabase.isDBCompactEdition)
                fWork = new FormLoadSaveStyle(true, StyleTypeENUM.Group, _StyleName, _GroupXML, _CeConnection, MyDORVOTRO_Interface);
            else
                fWork = new FormLoadSaveStyle(true, StyleTypeENUM.Group, _StyleName, _GroupXML, _Connection, MyDORVOTRO_Interface);

            // Opens the same style dialog as loading, but with true as the first argument, and
            // passes in the current XML.
            fWork.ShowDialog();
            StyleHasBeenChenged = fWork.StyleHasBeenChenged;
        }

        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            ouQuickSearch1.ClearQuickSearch();
        }

        private void dataGridView1_Resize(object sender, EventArgs e)
        {
            ouQuickSearch1.ParentResize(dataGridView1);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            DataTable tebSql = new DataTable();
            try
            {
                CreateGroupSQL();
                
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Wraps the regenerated SQL as a subquery to count its rows. For example,
                    // SELECT A, SUM(B) FROM T GROUP BY A becomes SELECT COUNT(*) AS RecCount FROM
                    // (SELECT A, SUM(B) FROM T GROUP BY A) AS subquery, which returns the number
                    // of group rows.
                    String resRow = MyGalmeBex.GetValue("SELECT COUNT(*) AS RecCount FROM (" + _SQL_String + ") AS subquery",
                                                        _CeConnection ,0,null);

                    // An empty result from GetValue is shown as 0.
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("Record count is:", MyDORVOTRO_Interface, "VELVETRO") + " " + (resRow == "" ? "0" : resRow), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                else
                {
                    // The same count query as on Compact, run through a data adapter; if no row
                    // comes back, the shown count stays "0".
                    _DataAdapter = new SqlDataAdapter("SELECT COUNT(*) AS RecCount FROM (" + _SQL_String + ") AS subquery", _Connection);
                    _DataAdapter.Fill(tebSql);
                    String result = "0";

                    if (tebSql.Rows.Count > 0)
                        result = tebSql.Rows[0][0].ToString();

                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("Record count is:", MyDORVOTRO_Interface, "VELVETRO") + result, "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (SqlException expr)
            {
                // Only SqlException is caught; for each error the message, line number, source and
                // procedure are listed in one message box.
                string strtab = "";
                for (int i = 0; i < expr.Errors.Count; i++)
                {
                    strtab = strtab + "Index #" + i + "\r\n" +
                        "Message: " + expr.Errors[i].Message + "\r\n" +
                        "LineNumber: " + expr.Errors[i].LineNumber + "\r\n" +
                        "Source: " + expr.Errors[i].Source + "\r\n" +
                        "Procedure: " + expr.Errors[i].Procedure + "\r\n";
                }
                MessageBox.Show(strtab);
            }

        }

        private void toolStripEnableSQLUpdate_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled Checked when Click fires, so Checked holds the new
            // state.
            SQLString.ReadOnly = !(toolStripEnableSQLUpdate.Checked == true);
            SQLString.Enabled = true;

            _SQLManual = toolStripEnableSQLUpdate.Checked;
            if(_SQLManual == false)
            {
                tabControl1.SelectedTab = tabPage1;
            }
            else
            {
                tabControl1.SelectedTab = tabPage2;
            }
            // Writes the new manual flag and the current SQL text into the XML.
            ConstructGroup();
        }

        private void toolStripButtonCopySQL_Click(object sender, EventArgs e)
        {
            // Doubles each double quote and drops newlines, so the SQL fits in a quoted string
            // literal that escapes quotes by doubling; Name = "X" becomes Name = ""X"".
            System.Windows.Forms.Clipboard.SetText(SQLString.Text.Replace("\"", "\"\"").Replace("\n", ""));
        }

        private void CreateGroupSQL()
        {
            // Generates the SQL from the table, the manual flag with the current box text, and a
            // WHERE clause derived from the filter XML.
            _SQL_String = MyVELVETRO_Tools.ConstructGroupSQL(ActiveDatabase, _TableName, _DataTable, _SQLManual, SQLString.Text, MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML), DPCC);
            SQLString.Text = _SQL_String;

            ColoringSQL_String();
            ColoringXML_String();
        }

        private string WHERE()
        {
            return MyVELVETRO_Tools.GetWHERE_From_FilterXML(_FilterXML);
        }

        private void ConstructGroup()
        {
            // Ignored until init has finished.
            if (FormAlreadyActivated == false)
                return;
            _GroupXML = MyVELVETRO_Tools.ConstructGroupXML(_DataTable, _SQLManual, SQLString.Text, DPCC, _StyleName, _TableName);
            // Parsing and printing with XDocument shows the XML indented; malformed XML makes
            // Parse throw.
            XDocument doc = XDocument.Parse(_GroupXML);
            richTextBoxXML.Text = doc.ToString();

            ColoringSQL_String();
            ColoringXML_String();
        }

        private void ColoringSQL_String()
        {
            MyVELVETRO_Tools.ColoringSQL_String(SQLString);
        }

        /// <summary>
        /// Colors the XML in two passes over an upper-cased copy, using its match positions. In
        /// &lt;Field Name="A"&gt; the first pass colors Field Name="A" blue, and the second colors
        /// Field brown. A closing tag &lt;/Field&gt; gets /Field in brown.
        /// </summary>
        private void ColoringXML_String()
        {
            int startindex = 0;
            int length;

            string pattern = @"(?<=<)(.*?)(?=>)";
            Regex r = new Regex(pattern);

            string strword = richTextBoxXML.Text.ToString().ToUpper();

            MatchCollection m = r.Matches(strword);
            startindex = richTextBoxXML.SelectionStart;

            foreach (Match m1 in m)
            {
                startindex = m1.Index;
                length = m1.Length;
                richTextBoxXML.Select(startindex, length);
                richTextBoxXML.SelectionColor = Color.Blue;

                richTextBoxXML.SelectionStart = startindex + length;
            }


            // Element name: from just after < or </ up to the first space or >.
            pattern = @"(?<=<|</)(.*?)(?= |>)";

            r = new Regex(pattern);


            strword = richTextBoxXML.Text.ToString().ToUpper();

            m = r.Matches(strword);
            startindex = richTextBoxXML.SelectionStart;

            foreach (Match m1 in m)
            {
                startindex = m1.Index;
                length = m1.Length;
                richTextBoxXML.Select(startindex, length);
                richTextBoxXML.SelectionColor = Color.Brown;

                richTextBoxXML.SelectionStart = startindex + length;
            }
            // Resets the color and clears the selection, so later typing starts in black.
            richTextBoxXML.SelectionColor = Color.Black;
            richTextBoxXML.SelectionLength = 0;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab 0 is Fields, 1 is SQL and 2 is XML; the XML copy menu shows only on tab 2, and
            // the SQL copy button on tabs 0 and 1.
            if (tabControl1.SelectedIndex == 2)
                toolStripDropDownButtonCopy.Visible = true;
            else
                toolStripDropDownButtonCopy.Visible = false;

            if ((tabControl1.SelectedIndex == 0) | (tabControl1.SelectedIndex == 1))
                toolStripButtonCopySQL.Visible = true;
            else
                toolStripButtonCopySQL.Visible = false;
        }

        private void forMacroCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.SetText(richTextBoxXML.Text.Replace("\"", "\"\"").Replace("\n", ""));
        }

        private void loadToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so nothing is copied when the box is
            // empty.
            if (richTextBoxXML.Text != "")
                System.Windows.Forms.Clipboard.SetText(richTextBoxXML.Text);
        }

        private void loadFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears every choice and the SQL before reading the clipboard text as group XML.
            EmptyGroup();

            _GroupXML = System.Windows.Forms.Clipboard.GetText(TextDataFormat.UnicodeText);

            XML_To_Grid();
            if (_SQLManual == true)
            {
                tabControl1.SelectedTab = tabPage2;
            }
            else
            {
                CreateGroupSQL();
            }
        }

        /// <summary>
        /// Clears the group type and function choices, including both hidden indices, in each row,
        /// then empties the SQL and rebuilds the XML.
        /// </summary>
        public void EmptyGroup()
        {
            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                _DataTable.Rows[i]["Group type"] = "";
                _DataTable.Rows[i]["Function"] = "";
                _DataTable.Rows[i]["GroupTypeIndex"] = DBNull.Value;
                _DataTable.Rows[i]["FunctionIndex"] = DBNull.Value;
            }
            dataGridView1.Refresh();
            _SQL_String = "";
            SQLString.Text = _SQL_String;
            ConstructGroup();
        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            // Opened modeless with Show, so this tool stays usable while the result window is
            // open.
            FormGroupBrows fb = new FormGroupBrows(ActiveDatabase, _TableName, MyDORVOTRO_Interface, _DataTable, _SQLManual, _SQL_String, DPCC, _FilterXML,_StyleName, "VELVETRO", "");
            fb.Show();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Returns the position of the text in the localized list, or 0 when it is absent, so an
        /// unknown name and the first entry both give 0.
        /// </summary>
        private int FindGroupTypeByLocName(string GroupTypeName)
        {
            for (int i = 0; i < MyVELVETRO_Tools.GroupTypeItemsLoc.Length; i++)
            {
                if (MyVELVETRO_Tools.GroupTypeItemsLoc[i] == GroupTypeName)
                {
                    return i;
                }
            }
            return 0;

        }

        private int FindFunctionByLocName(string GroupTypeName)
        {
            for (int i = 0; i < MyVELVETRO_Tools.GroupFunctionLoc.Length; i++)
            {
                if (MyVELVETRO_Tools.GroupFunctionLoc[i] == GroupTypeName)
                {
                    return i;
                }
            }
            return 0;
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // e.Control is a ComboBox only for the Group type and Function columns; for text cells
            // Combo becomes null and nothing is hooked.
            Combo = e.Control as ComboBox;
            if (Combo != null)
            {
                Combo.SelectedIndexChanged += new EventHandler(Combo_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// For example, if the user picks the third group type entry, its text goes into Group type
        /// and 2 into GroupTypeIndex. Picking the first entry stores DBNull instead, and picking an
        /// already stored choice returns before anything is rebuilt.
        /// </summary>
        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int colIndex = 0, rowIndex = 0;
            string tDepartment = "";
            int tDepartmentIndex = 0;

            colIndex = dataGridView1.CurrentCell.ColumnIndex;
            rowIndex = dataGridView1.CurrentCell.RowIndex;
            tDepartment = (sender as ComboBox).SelectedItem.ToString(); ;
            // Writes the displayed text into the table column with the same index as the grid
            // column.
            _DataTable.Rows[rowIndex][colIndex] = tDepartment;

            switch (colIndex)
            {
                case 0:
                    {
                        tDepartmentIndex = FindGroupTypeByLocName(_DataTable.Rows[rowIndex][colIndex].ToString());
                        // Index 0 is stored as DBNull; if it was already DBNull, nothing changed.
                        if (tDepartmentIndex == 0)
                        {
                            if (!DBNull.Value.Equals(_DataTable.Rows[rowIndex]["GroupTypeIndex"]))
                            {
                                _DataTable.Rows[rowIndex]["GroupTypeIndex"] = DBNull.Value;
                            }
                            else
                            {
                                // No change, so the SQL and XML are not rebuilt.
                                return;
                            }

                        }
                        else
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(_DataTable.Rows[rowIndex]["GroupTypeIndex"].ToString()) != tDepartmentIndex)
                            {
                                _DataTable.Rows[rowIndex]["GroupTypeIndex"] = tDepartmentIndex;
                            }
                            else
                            {
                                return;
                            }

                        }
       
                        // The SQL is built first from the updated table, then the XML, which
                        // embeds the SQL text.
                        CreateGroupSQL();
                        SQLString.Text = _SQL_String;
                        ConstructGroup();
                       
                        dataGridView1.Refresh();
                        break;
                    }
                // Column name is read-only, so it has nothing to store.
                case 1:
                    break;
                case 2:
                    {
                        tDepartmentIndex = FindFunctionByLocName(_DataTable.Rows[rowIndex][colIndex].ToString());
                        if (tDepartmentIndex == 0)
                        {
                            if (!DBNull.Value.Equals(_DataTable.Rows[rowIndex]["FunctionIndex"]))
                            {
                                _DataTable.Rows[rowIndex]["FunctionIndex"] = DBNull.Value;
                            }
                            else
                            {
                                return;
                            }

                        }
                        else
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(_DataTable.Rows[rowIndex]["FunctionIndex"].ToString()) != tDepartmentIndex)
                            {
                                _DataTable.Rows[rowIndex]["FunctionIndex"] = tDepartmentIndex;
                            }
                            else
                            {
                                return;
                            }

                        }

                        CreateGroupSQL();
                        SQLString.Text = _SQL_String;
                        ConstructGroup();
                       
                        dataGridView1.Refresh();
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs after init, so the SQL is built from the rows and choices already loaded; in manual
        /// mode the box text is passed through.
        /// </summary>
        private void FormGroupTool_Load(object sender, EventArgs e)
        {

            CreateGroupSQL();
            SQLString.Text = _SQL_String;

            ColoringSQL_String();
            ColoringXML_String();
        }

        private void SQLString_TextChanged(object sender, EventArgs e)
        {
            // Keeps _SQL_String in step with typing, so Show result passes the edited SQL.
            _SQL_String = SQLString.Text;
        }

        private void SQLString_Leave(object sender, EventArgs e)
        {
            // In manual mode, leaving the SQL box stores the typed SQL in the XML.
            if (_SQLManual)
                ConstructGroup();
        }


        private void FormGroupTool_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosing has already stored the group and the form options, using
            // MyVELVETRO_Tools and MyTools, before they are disposed here.
            _DataTable = null;
            _SourceTable = null;
            _FieldTable = null;

            MyVELVETRO_Tools.Dispose();
            MyGalmeBex.Dispose();
            MyTools.Dispose();
            MyDORVOTRO_Tools.Dispose();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also attaches every event handler used above, so a handler that is
        /// renamed or removed must be changed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGroupTool));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripEnableSQLUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonCopy = new System.Windows.Forms.ToolStripDropDownButton();
            this.forMacroCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonCopySQL = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openGridStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveGridStyleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadFromDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateDatabaseStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadFromClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ouQuickSearch1 = new OUQuickSearch();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SQLString = new System.Windows.Forms.RichTextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.richTextBoxXML = new System.Windows.Forms.RichTextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonFilter = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(581, 278);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView1_CellValueNeeded);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.Resize += new System.EventHandler(this.dataGridView1_Resize);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripEnableSQLUpdate,
            this.toolStripDropDownButtonCopy,
            this.toolStripButtonCopySQL});
            this.toolStrip1.Location = new System.Drawing.Point(1, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(104, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::VELVETRO.Properties.Resources.ClearMarked1;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Uncheck all columns Alt+X";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::VELVETRO.Properties.Resources.CheckSQL;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Check SQL command";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripEnableSQLUpdate
            // 
            this.toolStripEnableSQLUpdate.CheckOnClick = true;
            this.toolStripEnableSQLUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEnableSQLUpdate.Image = global::VELVETRO.Properties.Resources.SQLWrite;
            this.toolStripEnableSQLUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEnableSQLUpdate.Name = "toolStripEnableSQLUpdate";
            this.toolStripEnableSQLUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripEnableSQLUpdate.Text = "Manually construct SQL.";
            this.toolStripEnableSQLUpdate.Click += new System.EventHandler(this.toolStripEnableSQLUpdate_Click);
            // 
            // toolStripDropDownButtonCopy
            // 
            this.toolStripDropDownButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.forMacroCodeToolStripMenuItem});
            this.toolStripDropDownButtonCopy.Image = global::VELVETRO.Properties.Resources.Copy;
            this.toolStripDropDownButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonCopy.Name = "toolStripDropDownButtonCopy";
            this.toolStripDropDownButtonCopy.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButtonCopy.Text = "Copy";
            this.toolStripDropDownButtonCopy.Visible = false;
            // 
            // forMacroCodeToolStripMenuItem
            // 
            this.forMacroCodeToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OA_Macro;
            this.forMacroCodeToolStripMenuItem.Name = "forMacroCodeToolStripMenuItem";
            this.forMacroCodeToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.forMacroCodeToolStripMenuItem.Tag = "Copy XML to clipboard for macro code";
            this.forMacroCodeToolStripMenuItem.Text = "Copy XML to clipboard for macro code";
            this.forMacroCodeToolStripMenuItem.Click += new System.EventHandler(this.forMacroCodeToolStripMenuItem_Click);
            // 
            // toolStripButtonCopySQL
            // 
            this.toolStripButtonCopySQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopySQL.Image = global::VELVETRO.Properties.Resources.SQLCopy;
            this.toolStripButtonCopySQL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopySQL.Name = "toolStripButtonCopySQL";
            this.toolStripButtonCopySQL.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopySQL.Text = "Copy SQL command to clipboard";
            this.toolStripButtonCopySQL.Click += new System.EventHandler(this.toolStripButtonCopySQL_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SortAsc.png");
            this.imageList1.Images.SetKeyName(1, "SortDesc.png");
            this.imageList1.Images.SetKeyName(2, "Fined.png");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(593, 24);
            this.menuStrip1.TabIndex = 29;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openGridStyleToolStripMenuItem,
            this.saveGridStyleToolStripMenuItem1,
            this.toolStripSeparator1,
            this.loadFromDatabaseToolStripMenuItem,
            this.updateDatabaseStyleToolStripMenuItem,
            this.toolStripSeparator2,
            this.loadFromClipboardToolStripMenuItem,
            this.loadToClipboardToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openGridStyleToolStripMenuItem
            // 
            this.openGridStyleToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OpenFile;
            this.openGridStyleToolStripMenuItem.Name = "openGridStyleToolStripMenuItem";
            this.openGridStyleToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.openGridStyleToolStripMenuItem.Text = "Load from file";
            this.openGridStyleToolStripMenuItem.Click += new System.EventHandler(this.openGridStyleToolStripMenuItem_Click);
            // 
            // saveGridStyleToolStripMenuItem1
            // 
            this.saveGridStyleToolStripMenuItem1.Image = global::VELVETRO.Properties.Resources.SaveFile;
            this.saveGridStyleToolStripMenuItem1.Name = "saveGridStyleToolStripMenuItem1";
            this.saveGridStyleToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
            this.saveGridStyleToolStripMenuItem1.Text = "Save to file";
            this.saveGridStyleToolStripMenuItem1.Click += new System.EventHandler(this.saveGridStyleToolStripMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
            // 
            // loadFromDatabaseToolStripMenuItem
            // 
            this.loadFromDatabaseToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OPenFromDataBases;
            this.loadFromDatabaseToolStripMenuItem.Name = "loadFromDatabaseToolStripMenuItem";
            this.loadFromDatabaseToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.loadFromDatabaseToolStripMenuItem.Text = "Load from database";
            this.loadFromDatabaseToolStripMenuItem.Click += new System.EventHandler(this.loadFromDatabaseToolStripMenuItem_Click);
            // 
            // updateDatabaseStyleToolStripMenuItem
            // 
            this.updateDatabaseStyleToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.SaveToDataBases;
            this.updateDatabaseStyleToolStripMenuItem.Name = "updateDatabaseStyleToolStripMenuItem";
            this.updateDatabaseStyleToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.updateDatabaseStyleToolStripMenuItem.Text = "Save into database";
            this.updateDatabaseStyleToolStripMenuItem.Click += new System.EventHandler(this.updateDatabaseStyleToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            // 
            // loadFromClipboardToolStripMenuItem
            // 
            this.loadFromClipboardToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OpenFromClipboard;
            this.loadFromClipboardToolStripMenuItem.Name = "loadFromClipboardToolStripMenuItem";
            this.loadFromClipboardToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.loadFromClipboardToolStripMenuItem.Text = "Load from clipboard";
            this.loadFromClipboardToolStripMenuItem.Click += new System.EventHandler(this.loadFromClipboardToolStripMenuItem_Click);
            // 
            // loadToClipboardToolStripMenuItem
            // 
            this.loadToClipboardToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.SaveToClipboard;
            this.loadToClipboardToolStripMenuItem.Name = "loadToClipboardToolStripMenuItem";
            this.loadToClipboardToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.loadToClipboardToolStripMenuItem.Text = "Save to clipboard";
            this.loadToClipboardToolStripMenuItem.Click += new System.EventHandler(this.loadToClipboardToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(0, 48);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(591, 305);
            this.tabControl1.TabIndex = 31;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ouQuickSearch1);
            this.tabPage1.Controls.Add(this.dataGridView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(583, 279);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Fields";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ouQuickSearch1
            // 
            this.ouQuickSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ouQuickSearch1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ouQuickSearch1.Location = new System.Drawing.Point(3, 253);
            this.ouQuickSearch1.Name = "ouQuickSearch1";
            this.ouQuickSearch1.Size = new System.Drawing.Size(154, 20);
            this.ouQuickSearch1.TabIndex = 30;
            this.ouQuickSearch1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.SQLString);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(583, 279);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "SQL";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // SQLString
            // 
            this.SQLString.BackColor = System.Drawing.SystemColors.Control;
            this.SQLString.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SQLString.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SQLString.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SQLString.Location = new System.Drawing.Point(3, 3);
            this.SQLString.Name = "SQLString";
            this.SQLString.Size = new System.Drawing.Size(577, 273);
            this.SQLString.TabIndex = 17;
            this.SQLString.Text = "";
            this.SQLString.TextChanged += new System.EventHandler(this.SQLString_TextChanged);
            this.SQLString.Leave += new System.EventHandler(this.SQLString_Leave);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.richTextBoxXML);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(583, 279);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "XML";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // richTextBoxXML
            // 
            this.richTextBoxXML.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxXML.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxXML.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxXML.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxXML.Location = new System.Drawing.Point(3, 3);
            this.richTextBoxXML.Name = "richTextBoxXML";
            this.richTextBoxXML.Size = new System.Drawing.Size(577, 273);
            this.richTextBoxXML.TabIndex = 18;
            this.richTextBoxXML.Text = "";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(510, 334);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 33;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonFilter
            // 
            this.buttonFilter.AccessibleDescription = "";
            this.buttonFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFilter.Image = global::VELVETRO.Properties.Resources.GroupView;
            this.buttonFilter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonFilter.Location = new System.Drawing.Point(297, 334);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(207, 25);
            this.buttonFilter.TabIndex = 32;
            this.buttonFilter.Text = "Show result";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // FormGroupTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(593, 365);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(609, 403);
            this.Name = "FormGroupTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grouping";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormGroupTool_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormGroupTool_FormClosed);
            this.Load += new System.EventHandler(this.FormGroupTool_Load);
            this.Resize += new System.EventHandler(this.FormGroupTool_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
