/*
 * Lets the user build a record filter field by field and turns it into a SQL WHERE string and an
 * XML description that can be saved and reloaded. Each field is a row in dataGridView1 for the
 * main filter and, at the same row index, in dataGridView2 for an optional additional filter
 * joined by OR or AND. From column 2 on, each row holds repeating criterion, value and connector
 * triplets. These are edited through one floating combo box or date picker placed over the cell.
 * Each committed edit calls CreateFilterSQL, which rebuilds the WHERE text and then the XML;
 * XML_To_Grid does the reverse when a filter is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace VELVETRO
{
    /// <summary>
    /// All editing state lives in instance fields that the event handlers read and write in turn.
    /// In every criteria cell, Value holds the translated text shown to the user and Tag holds the
    /// untranslated key that the SQL and XML builders read. CurrRow, CurrColumn and eKeyChar must
    /// be set before a floating editor opens, because the change handlers write back to that cell.
    /// </summary>
    public class FormFilter : Form
    {
        /// <summary>
        /// Helper instances created with the form; both are disposed in FormFilter_FormClosed.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyGalmeBex = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Copied from the style dialog after loading from or saving into the database, so the
        /// caller can tell whether stored filter styles changed.
        /// </summary>
        public bool StyleHasBeenChenged = false;

        /// <summary>
        /// Column type last looked up for a field. This is shared state: SetDefaultCriteria,
        /// CallVELVETRO, ActivateComboBox, CreateFilterSQL1 and FilterByCellValues overwrite it,
        /// and ConstructWhere's default branch reads whatever value the most recent of them left.
        /// </summary>
        private ColumnEditTypeENUM ColumnEditType;
        /// <summary>
        /// Row and column of the cell the floating editor works on. They are set before
        /// CallVELVETRO and read again when the combo box or date picker reports Return, Tab or
        /// Escape, so they must not change while an editor is open.
        /// </summary>
        private int CurrRow = 0;
        private int CurrColumn = 0;
        private int PreviousCurrRow = 0;
        private int PreviousCurrColumn = 0;
        /// <summary>
        /// Filter XML passed in and handed back. The constructors and the load actions fill it
        /// before XML_To_Grid, and ConstructFilterXML overwrites it with the current grid state.
        /// Text that is not well-formed XML is taken by XML_To_Grid as a hand-written WHERE clause.
        /// </summary>
        public string _FilterXML = "";
        public string _StyleName = "";
        /// <summary>
        /// WHERE condition without the WHERE keyword, either built by CreateFilterSQL or typed by
        /// the user in manual mode; the record count check adds the keyword itself.
        /// </summary>
        public string _SQL_WHERESring = "";
        /// <summary>
        /// True when the SQL tab text is authoritative: CheckManuallySQLButton refuses grid edits,
        /// and CreateFilterSQL copies the text box instead of rebuilding it.
        /// </summary>
        public bool _SQLManual = false;
        /// <summary>
        /// Switches the generated text to its alternative form: plain quotes instead of N', no
        /// UPPER() wrapping, no ESCAPE clause in LIKE, field names mapped through _FieldTable, and
        /// value lists read from _DataTable instead of the database.
        /// </summary>
        public bool ConstructForDotNet = false;
        /// <summary>
        /// Row limit for value-list queries; 0 leaves out the TOP clause, and any other n adds
        /// TOP(n).
        /// </summary>
        public int ComboButtonListItemsCount = 0;
        /// <summary>
        /// Set by FieldNameInSQLString and DateFieldNameInSQLString when a second clause is
        /// appended for the same field, so CreateFilterSQL1 wraps that field's clauses in
        /// parentheses.
        /// </summary>
        private bool FieldLineIsComplex = false;
        /// <summary>
        /// Key that opened the editor. It is empty when the editor was opened by mouse, F2 or
        /// Space, and "NONE" after Tab navigation. Otherwise it holds the typed character, which
        /// ActivateComboBox and ActivateDateTimePicker place into the new editor.
        /// </summary>
        private string eKeyChar = "";
        /// <summary>
        /// Table or view name used in the generated SQL, in the setting key for the filter file
        /// path, and as the view name looked up in OA_Views.
        /// </summary>
        private string _TableName = "";
        /// <summary>
        /// Passed to TranslateString when field descriptions from _FieldTable are translated.
        /// </summary>
        public string _DLL_Name = "";
        /// <summary>
        /// Handed by reference to the quick search on key presses; it is set only by the
        /// constructor that takes pColumnDescriptionTable.
        /// </summary>
        private DataTable ColumnDescriptionTable = null;
        /// <summary>
        /// Data the filter applies to. Its column names build the rows in showColumsBy_DataTable,
        /// its cells feed FilterByCellValues, and it is passed to the column-type lookups.
        /// </summary>
        public DataTable _DataTable;
        /// <summary>
        /// Field list whose rows are matched by their Description column; the Field, RelatedField
        /// and RelatedTable columns are also read.
        /// </summary>
        private DataTable _FieldTable;
        /// <summary>
        /// Source grid whose columns, display order, visibility, frozen state and selected cells
        /// feed showColums and FilterByCellValues.
        /// </summary>
        private DataTreeGridView _dataGridView;
        private SqlConnection _Connection;
        private System.Data.SqlServerCe.SqlCeConnection _CeConnection;
        /// <summary>
        /// Choose the backend: IsDBCe for the SqlCe connection, IsDB for the SqlConnection. When
        /// both are false, the database menu actions, the record count check and the
        /// database-backed value lists return without doing anything.
        /// </summary>
        private bool IsDBCe = false;
        private bool IsDB = false;
        private System.Data.SqlClient.SqlDataAdapter _DataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter _CeDataAdapter;
        /// <summary>
        /// Set in FormFilter_Load. Until then, the additional-filter combo handlers ignore text
        /// changes and AdditionalFilter does not rebuild the SQL, so setup in the constructors
        /// never runs CreateFilterSQL.
        /// </summary>
        private bool FormAlreadyActivated = false;
        /// <summary>
        /// Set by FillStandardFileds when the value list holds "Account - Name" entries; it tells
        /// the combo handler to keep only the part before " -".
        /// </summary>
        private bool IsAccountiField = false;

        /// <summary>
        /// Created in showColums from the grid's font; fntBold marks fields that are frozen in the
        /// source grid.
        /// </summary>
        private Font fnt;
        private Font fntBold;
        private Font fntRegular;

        /// <summary>
        /// Comma-separated field keys whose rows HideNotVisibleRows hides; matching is exact.
        /// </summary>
        private string FieldsNotVisible = "";
        /// <summary>
        /// Untranslated criterion key last shown for the current cell; IsDifferentCriteria compares
        /// it with the new choice.
        /// </summary>
        private string PreviousCriteria = "";
        /// <summary>
        /// Scratch table of selected source cells with integer SelectedCol and SelectedRow columns,
        /// which each data constructor adds. FilterByCellValues refills it and sorts it.
        /// </summary>
        private DataTable TableForCellFiltering = new DataTable();

        /// <summary>
        /// Last list of untranslated keys loaded into a combo box; ActivateComboBox and
        /// AdditionalFilter both reuse this field.
        /// </summary>
        private string[] CriteriaSet;
        /// <summary>
        /// Next criteria column that FilterByCellValues writes to for the current field; it starts
        /// at 2 and moves by 3 for each criterion added.
        /// </summary>
        private int CurrCriteriaNumber = 2;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Resource manager returned by TranslateForm. Criteria keys such as "Contains" are looked
        /// up in it, and every lookup falls back to the key when it returns null or throws.
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Created in FormFilter_Load; buttonFilter_Click and FormFilter_FormClosing reset IsDirty
        /// so that a confirmed close does not prompt again.
        /// </summary>
        public ClassFormDirtyTracker DirtyTracker;
        /// <summary>
        /// Custom formats for the date picker, read from settings with "dd.MM.yyyy" as the default
        /// for both. DateTimeFormat is used when the criterion includes the time part.
        /// </summary>
        private string DateTimeFormat;
        private string DateFormat;

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonFilter;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.RichTextBox SQLWhere;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearilter;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearCheckedRecords;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripEnableSQLUpdate;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openGridStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveGridStyleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem loadFromDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateDatabaseStyleToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private OUCNumericTextBox oucNumericTextBox1;
        private OUCComboBox comboBox1;
        private OUQuickSearch ouQuickSearch1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.RichTextBox richTextBoxXML;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonCopy;
        private System.Windows.Forms.ToolStripMenuItem forMacroCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forCToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopySQL;
        public OUCDateTimePicker oucDateTimePicker1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem loadFromClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToClipboardToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxAddFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFilterBySelectedCellsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckRecordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkSQLCommandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manuallyConstructSQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyXMLToClipboardForMacroCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyXMLToClipboardForCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copySQLCommandToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textBeforeImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripMenuItem showOnlyTheFieldsUsedInTheFilterToolStripMenuItem;

        /// <summary>
        /// Bare overload: no data table, field table or connection, and no grid columns are built,
        /// so HideNotVisibleRows finds no rows. The XML tab is removed, and stored form options are
        /// applied here as well as in FormFilter_Load.
        /// </summary>
        public FormFilter(OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = false;
            IsDB = false;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must run before any control is touched; TranslateForm, called
            // after it, works on the created controls and returns LocRM.
            InitializeComponent();
            this.ShowInTaskbar = false;

            FieldsNotVisible = pFieldsNotVisible;
            // Without the XML tab, tab index 2 is never selected for this overload.
            this.tabControl1.TabPages.Remove(this.tabPage3);

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlConnection overload fed by a source grid and a field table. Rows come from showColums
        /// in the source grid's display order, and ColumnDescriptionTable is kept for the quick
        /// search. The setup order matters: rows must exist before XML_To_Grid looks fields up by
        /// Tag, and HideNotVisibleRows must run last so it sees the final rows.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, ref DataTable pFieldTable, ref DataTable pColumnDescriptionTable, DataTreeGridView pdataGridView, SqlConnection pConnection, string pTableName,
                          string pFilterXML, string pStyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = false;
            IsDB = true;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _DataTable = pDataTable;
            _FieldTable = pFieldTable;
            ColumnDescriptionTable = pColumnDescriptionTable;
            _dataGridView = pdataGridView;
            _Connection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            FieldsNotVisible = pFieldsNotVisible;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            // Both columns must exist before FilterByCellValues adds rows to the scratch table.
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColums();
            XML_To_Grid();
            // XML_To_Grid may have switched to manual SQL; in that case the SQL tab is shown
            // first.
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlConnection overload without a field table or source grid. Rows are the DataTable's
        /// column names, and the button that sets the filter from selected cells is disabled
        /// because there is no source grid to read selected cells from.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, SqlConnection pConnection, string pTableName, string pFilterXML, string pStyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = false;
            IsDB = true;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _DataTable = pDataTable;
            _Connection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            FieldsNotVisible = pFieldsNotVisible;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColumsBy_DataTable();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            toolStripButton3.Enabled = false;
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlCe counterpart of the previous overload; rows are also built from the DataTable's
        /// columns.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, System.Data.SqlServerCe.SqlCeConnection pConnection, string pTableName, string pFilterXML, string pStyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = true;
            IsDB = false;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _DataTable = pDataTable;
            _CeConnection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            FieldsNotVisible = pFieldsNotVisible;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColumsBy_DataTable();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            toolStripButton3.Enabled = false;
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// Same as the first grid-based SqlConnection overload, without ColumnDescriptionTable.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, ref DataTable pFieldTable, DataTreeGridView pdataGridView, SqlConnection pConnection, string pTableName, string pFilterXML, string pStyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = false;
            IsDB = true;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _DataTable = pDataTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            _Connection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            FieldsNotVisible = pFieldsNotVisible;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColums();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlCe overload with a field table and a source grid; rows come from showColums.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, ref DataTable pFieldTable, DataTreeGridView pdataGridView, System.Data.SqlServerCe.SqlCeConnection pConnection, string pTableName, string pFilterXML, string pStyleName, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsNotVisible)
        {
            IsDBCe = true;
            IsDB = false;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _DataTable = pDataTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            _CeConnection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            FieldsNotVisible = pFieldsNotVisible;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColums();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlCe overload with a field table but no source grid, so showColums takes the
        /// field-table branch and translates descriptions with pDLL_Name. FieldsNotVisible stays
        /// empty, so only rows without a field key are hidden.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, ref DataTable pFieldTable, System.Data.SqlServerCe.SqlCeConnection pConnection, string pTableName, string pFilterXML, string pStyleName, string pDLL_Name, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            IsDBCe = true;
            IsDB = false;

            _DataTable = pDataTable;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _FieldTable = pFieldTable;
            _CeConnection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            _DLL_Name = pDLL_Name;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColums();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// SqlConnection version of the previous overload.
        /// </summary>
        public FormFilter(ref DataTable pDataTable, ref DataTable pFieldTable, SqlConnection pConnection, string pTableName, string pFilterXML, string pStyleName, string pDLL_Name, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            IsDBCe = false;
            IsDB = true;

            _DataTable = pDataTable;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            _FieldTable = pFieldTable;
            _Connection = pConnection;
            _TableName = pTableName;
            _FilterXML = pFilterXML;
            _StyleName = pStyleName;
            _DLL_Name = pDLL_Name;

            InitializeComponent();
            this.ShowInTaskbar = false;

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
            TableForCellFiltering.Columns.Add("SelectedCol", typeof(int));
            TableForCellFiltering.Columns.Add("SelectedRow", typeof(int));

            showColums();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            GetDateFormats();
            ColoringSQL_String();
            ColoringXML_String();
            HideNotVisibleRows();
        }

        /// <summary>
        /// Hides a row in both grids when its field key is in FieldsNotVisible. It also hides any
        /// row whose name cell has no Tag, such as the rows showColums leaves empty when fewer
        /// source columns match than the field table has rows. Exceptions are swallowed per row.
        /// Rows are only hidden here; UnHideRowsByFiler shows them again before reapplying this.
        /// </summary>
        private void HideNotVisibleRows()
        {
            if (FieldsNotVisible.Trim() != "")
            {
                // Items are not trimmed: "A, B" yields "A" and " B", and the second item matches
                // only a key that starts with a space.
                string[] lFieldsManaged = FieldsNotVisible.Split(new Char[] { ',' });
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    try
                    {
                        if (FieldExistsInLimitationList(dataGridView1.Rows[i].Cells[1].Tag.ToString(), lFieldsManaged))
                        {
                            dataGridView1.Rows[i].Visible = false;
                            // Index i is valid in dataGridView2 because both grids are built from
                            // the same source with the same row count.
                            dataGridView2.Rows[i].Visible = false;
                        }
                    }
                    catch { }
                }
            }

            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                try
                {
                    if (dataGridView1.Rows[i].Cells[1].Tag == null)
                    {
                        dataGridView1.Rows[i].Visible = false;
                        dataGridView2.Rows[i].Visible = false;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Linear, case-sensitive search; an empty list returns false.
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

        /// <summary>
        /// Read once at construction, so changing the settings later does not affect a form that is
        /// already open.
        /// </summary>
        private void GetDateFormats()
        {
            DateTimeFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);
        }

        /// <summary>
        /// Rebuilds the grid state from _FilterXML. Null or empty XML leaves the grids untouched,
        /// and text that fails to parse becomes the manual WHERE clause. Otherwise: the MainInfo
        /// attributes restore the SQL text and the manual flag, every checkbox in both grids is
        /// cleared, and each matching Field (and each AdditionalField when a join is set) is
        /// written back triplet by triplet. The join mode is applied last. Criteria values already
        /// in the grids are not cleared here, only the checkboxes.
        /// </summary>
        public void XML_To_Grid()
        {
            // The XML copy commands are shown again only when the XML tab is selected.
            toolStripDropDownButtonCopy.Visible = false;
            copyToolStripMenuItem.Visible = false;

            if (_FilterXML == null) { return; }
            if (_FilterXML == "") { return; }

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(_FilterXML);
            }
            catch (Exception)
            {
                // Anything that is not XML is kept as a hand-written WHERE clause: manual mode is
                // switched on and the SQL box is made editable.
                _SQL_WHERESring = _FilterXML;
                SQLWhere.Text = _SQL_WHERESring;
                _SQLManual = true;
                toolStripEnableSQLUpdate.Checked = _SQLManual;
                SQLWhere.ReadOnly = !_SQLManual;
                return;
            }

            _SQL_WHERESring = "";
            _SQLManual = false;
            string lAdditionalFilter = "";
            // A missing MainInfo element or attribute ends the block early. Whatever was read
            // before that point is kept, and the rest keeps its reset value: empty text, manual
            // off, no additional filter.
            try
            {
                // SQL filter fields
                XmlNodeList lFilterInfo = doc.GetElementsByTagName("MainInfo");

                _SQL_WHERESring = lFilterInfo.Item(0).Attributes["SQL_WHERESring"].Value.ToString();
                _SQLManual = System.Boolean.Parse(lFilterInfo.Item(0).Attributes["SQL_WHEREManual"].Value.ToString());
                _SQLManual = System.Boolean.Parse(lFilterInfo.Item(0).Attributes["SQL_WHEREManual"].Value.ToString());
                lAdditionalFilter = lFilterInfo.Item(0).Attributes["AdditionalFilter"].Value.ToString();
            }
            catch { }
            SQLWhere.Text = _SQL_WHERESring;
            toolStripEnableSQLUpdate.Checked = _SQLManual;
            // Only the manual case changes ReadOnly here; otherwise the box keeps the state the
            // setup methods left.
            if (_SQLManual)
            {
                SQLWhere.ReadOnly = false;
            }

            string lCriteriaFieldName = "";
            string lCriteria = "";
            string lCriteriaFieldValue = "";
            string lCriteriaFieldTag = "";
            string lOrAnd = "";
            int lColmCount = 2;
            // The checkboxes are cleared to false rather than null, which makes RealHideRows treat
            // every row not named in the XML as unused.
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = false;
            }
            for (int i = 0; i < dataGridView2.RowCount; i++)
            {
                dataGridView2.Rows[i].Cells[0].Value = false;
            }

            // fields
            XmlNodeList lFields = doc.GetElementsByTagName("Field");
            // Criteria parts fill triplets from column 2: the first part goes to columns 2 to 4,
            // the second to 5 to 7, and so on. Fields that have no row in the grid are skipped.
            foreach (XmlNode lField in lFields)
            {
                lCriteriaFieldName = lField.Attributes["FieldName"].Value;

                if (FindField(lCriteriaFieldName))
                {
                    lColmCount = 2;
                    XmlNodeList lCriteriaParts = lField.ChildNodes;
                    foreach (XmlNode lCriteriaPart in lCriteriaParts)
                    {
                        lCriteria = lCriteriaPart.Attributes["Criteria"].Value;
                        lCriteriaFieldValue = lCriteriaPart.Attributes["FieldValue"].Value;
                        // FieldTag is optional in the XML.
                        if(lCriteriaPart.Attributes["FieldTag"] != null)
                        {
                            lCriteriaFieldTag = lCriteriaPart.Attributes["FieldTag"].Value;
                        }
                        
                        lOrAnd = lCriteriaPart.Attributes["OrAnd"].Value;
                        FillGridFromXML(lColmCount, lCriteriaFieldName, lCriteria, lCriteriaFieldValue, lCriteriaFieldTag, lOrAnd, dataGridView1);
                        lColmCount += 3;
                    }
                }
            }
            // additional filter fields
            if(lAdditionalFilter != "")
            {
                XmlNodeList lAdFields = doc.GetElementsByTagName("AdditionalField");
                foreach (XmlNode lField in lAdFields)
                {
                    lCriteriaFieldName = lField.Attributes["FieldName"].Value;

                    if (FindField(lCriteriaFieldName))
                    {
                        lColmCount = 2;
                        XmlNodeList lCriteriaParts = lField.ChildNodes;
                        foreach (XmlNode lCriteriaPart in lCriteriaParts)
                        {
                            lCriteria = lCriteriaPart.Attributes["Criteria"].Value;
                            lCriteriaFieldValue = lCriteriaPart.Attributes["FieldValue"].Value;
                            if (lCriteriaPart.Attributes["FieldTag"] != null)
                            {
                                lCriteriaFieldTag = lCriteriaPart.Attributes["FieldTag"].Value;
                            }
                           
                            lOrAnd = lCriteriaPart.Attributes["OrAnd"].Value;
                            FillGridFromXML(lColmCount, lCriteriaFieldName, lCriteria, lCriteriaFieldValue, lCriteriaFieldTag, lOrAnd, dataGridView2);
                            lColmCount += 3;
                        }
                    }
                }
            }

			// A reformatted copy is shown on the XML tab.
			System.Xml.Linq.XDocument formated = System.Xml.Linq.XDocument.Parse(_FilterXML);
            richTextBoxXML.Text = formated.ToString();

            // Applies the saved join mode: "" hides the second grid, while "OR" and "AND" show it.
            // Combo indexes 1 and 2 hold OR and AND because AdditionalFilter adds the items in
            // that order. Any other value leaves the current mode unchanged.
            switch (lAdditionalFilter)
            {
                case "":
                    AdditionalFilter(0);
                    toolStripComboBoxAddFilter.SelectedIndex = 0;
                    toolStripComboBoxAddFilter.Text = "";
                    toolStripComboBox1.Text = "";
                    break;
                case "OR":
                    AdditionalFilter(1);
                    toolStripComboBoxAddFilter.SelectedIndex = 1;
                    toolStripComboBoxAddFilter.Text = toolStripComboBoxAddFilter.Items[1].ToString();
                    toolStripComboBox1.Text = toolStripComboBoxAddFilter.Text;
                    break;
                case "AND":
                    AdditionalFilter(2);
                    toolStripComboBoxAddFilter.SelectedIndex = 2;
                    toolStripComboBoxAddFilter.Text = toolStripComboBoxAddFilter.Items[2].ToString();
                    toolStripComboBox1.Text = toolStripComboBoxAddFilter.Text;
                    break;
            }
        }

        /// <summary>
        /// Returns true when the name Tag of some row equals the field key exactly.
        /// </summary>
        bool FindField(string pFieldName)
        {
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                if (dataGridView1.Rows[i].Cells[1].Tag != null)
                {
                    if (dataGridView1.Rows[i].Cells[1].Tag.ToString() == pFieldName.ToString())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes one criteria part into the triplet that starts at pColumnCount. For the first
        /// part (column 2) it finds the field's row, stores it in CurrRow and ticks the checkbox in
        /// both grids; later parts reuse that CurrRow, so parts must arrive in order. The parameter
        /// named dataGridView1 may be either grid and hides the field of that name, which is why
        /// the checkboxes are set through this.dataGridView1 and this.dataGridView2.
        /// </summary>
        private void FillGridFromXML(int pColumnCount, string pFieldName, string pCriteria, string pFieldValue, string pFieldTag,
                                     string pOrAnd,DataGridView dataGridView1)
        {
            if (pColumnCount == 2)
            {
                CurrRow = 1;
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Tag != null)
                    {
                        if (dataGridView1.Rows[i].Cells[1].Tag.ToString() == pFieldName.ToString())
                        {
                            CurrRow = i;
                            this.dataGridView1.Rows[CurrRow].Cells[0].Value = true;
                            this.dataGridView2.Rows[CurrRow].Cells[0].Value = true;
                            break;
                        }
                    }
                }
                if (CurrRow < 0) { return; }
            }

			// The translated label is shown in Value and the XML key is kept in Tag; a null lookup
			// or an exception keeps the key as the label.
			string lCriteria = pCriteria;
			try
            {
                lCriteria = LocRM.GetString(pCriteria);
                if (lCriteria == null) { lCriteria = pCriteria; } 
            }
			catch { }
			dataGridView1.Rows[CurrRow].Cells[pColumnCount].Value = lCriteria;
			dataGridView1.Rows[CurrRow].Cells[pColumnCount].Tag = pCriteria;
			dataGridView1.Rows[CurrRow].Cells[pColumnCount + 1].Value = pFieldValue;
            dataGridView1.Rows[CurrRow].Cells[pColumnCount + 1].Tag = pFieldTag;

            if (pOrAnd != "")
            {
                string lOrAnd = pOrAnd;
                try
                {
                    lOrAnd = LocRM.GetString(pOrAnd) ?? pOrAnd;
                }
                catch { }
                dataGridView1.Rows[CurrRow].Cells[pColumnCount + 2].Value = lOrAnd;
                dataGridView1.Rows[CurrRow].Cells[pColumnCount + 2].Tag = pOrAnd;
                // A connector in the last existing column means another part follows, so a triplet
                // is appended first. Example: with columns 0 to 4, a first part whose OrAnd is OR
                // fills column 4, which equals ColumnCount-1, so columns 5 to 7 are added for the
                // second part.
                if ((pColumnCount + 2) == (dataGridView1.ColumnCount - 1))
                {
                    AddFilterColumns(dataGridView1);
                }
            }
        }

        /// <summary>
        /// Builds the same row layout in both grids from the DataTable's column names.
        /// dataGridView2 hides its checkbox and name columns, so it shows only criteria next to the
        /// main grid. AdditionalFilter(0) then collapses the second grid and sets the join Tag to
        /// empty, which CreateFilterSQL relies on.
        /// </summary>
        public void showColumsBy_DataTable()
        {
            showColumsBy_DataTable(dataGridView1, true);
            showColumsBy_DataTable(dataGridView2, false);
            AdditionalFilter(0);
        }

        /// <summary>
        /// Sets up column 0 (checkbox) and column 1 (name, frozen and read-only), then one row per
        /// DataTable column with the column name as both text and Tag, then one criteria triplet,
        /// giving five columns. Unlike showColums, the checkbox column is read-only here too.
        /// </summary>
        public void showColumsBy_DataTable(DataGridView dataGridView1, bool ShowFiledColems = true)
        {
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = false;
            dataGridView1.ColumnHeadersVisible = false;
            dataGridView1.RowHeadersVisible = false;

            DataGridViewCheckBoxColumn chkBoxColSel = new DataGridViewCheckBoxColumn();
            DataGridViewTextBoxColumn txtBoxColFieldName = new DataGridViewTextBoxColumn();

            chkBoxColSel.FlatStyle = FlatStyle.Flat;
            chkBoxColSel.Width = 50;
            dataGridView1.Columns.Insert(0, chkBoxColSel);
            dataGridView1.Columns[0].Name = "ColmFilter";
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[0].Visible = ShowFiledColems;

            dataGridView1.Columns.Insert(1, txtBoxColFieldName);
            dataGridView1.Columns[1].Name = "Column name";
            dataGridView1.Columns[1].Frozen = true;
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[1].Visible = ShowFiledColems;

            // Setting RowCount creates the rows, so Row.Index matches the DataTable column
            // position.
            dataGridView1.RowCount = _DataTable.Columns.Count;
            foreach (DataGridViewRow Row in dataGridView1.Rows)
            {
                Row.Cells[1].Value = _DataTable.Columns[Row.Index].ColumnName;
                Row.Cells[1].Tag = _DataTable.Columns[Row.Index].ColumnName;
                Row.Cells[1].Style.ForeColor = Color.Black;
            }

            AddFilterColumns(dataGridView1);
            // The toolbar toggle and the SQL box follow the current manual flag, which is still
            // false when this is called from a constructor.
            toolStripEnableSQLUpdate.Checked = _SQLManual;
            this.SQLWhere.ReadOnly = !_SQLManual;
        }

        /// <summary>
        /// Same as showColumsBy_DataTable, except that the rows come from the source grid and/or
        /// the field table.
        /// </summary>
        public void showColums()
        {
            showColums(dataGridView1, true);
            showColums(dataGridView2, false);
            AdditionalFilter(0);
        }

        /// <summary>
        /// Builds the checkbox and name columns, then one row per field from one of three sources:
        /// the source grid filtered by the field table, the field table alone, or the source grid
        /// alone. Name cells hold the header text or translated description as Value and the field
        /// key as Tag. Fields hidden in the source grid are shown gray and frozen ones bold.
        /// </summary>
        public void showColums(DataGridView dataGridView1, bool ShowFiledColems = true)
        {
            fnt = new System.Drawing.Font(dataGridView1.Font.Name, dataGridView1.Font.Size, FontStyle.Regular, GraphicsUnit.Point);
            fntBold = new System.Drawing.Font(dataGridView1.Font.Name, dataGridView1.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
            fntRegular = new System.Drawing.Font(dataGridView1.Font.Name, dataGridView1.Font.Size, FontStyle.Regular, GraphicsUnit.Point);

            // Without a connection, the database load and save menu items are hidden.
            if (!IsDBCe && !IsDB)
            {
                this.loadFromDatabaseToolStripMenuItem.Visible = false;
                this.updateDatabaseStyleToolStripMenuItem.Visible = false; 
            }

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = false;
            dataGridView1.ColumnHeadersVisible = false;
            dataGridView1.RowHeadersVisible = false;

            DataGridViewCheckBoxColumn chkBoxColSel = new DataGridViewCheckBoxColumn();
            DataGridViewTextBoxColumn txtBoxColFieldName = new DataGridViewTextBoxColumn();

            chkBoxColSel.FlatStyle = FlatStyle.Flat;
            chkBoxColSel.Width = 40;
            dataGridView1.Columns.Insert(0, chkBoxColSel);
            dataGridView1.Columns[0].Name = "ColmFilter";
            dataGridView1.Columns[0].Visible = ShowFiledColems;

            dataGridView1.Columns.Insert(1, txtBoxColFieldName);
            dataGridView1.Columns[1].Name = "Column name";
            dataGridView1.Columns[1].Frozen = true;
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[1].Width = 200;
            dataGridView1.Columns[1].Visible = ShowFiledColems;

            if (_FieldTable != null)
            {
                if (_dataGridView != null)
                {
                    // RowCount comes from the field table, but only source-grid columns that also
                    // appear in the field table fill a row. k counts the filled rows, and the
                    // remaining rows keep a null Tag, which HideNotVisibleRows hides.
                    dataGridView1.RowCount = _FieldTable.Rows.Count;
                    int k = 0;
                    // Walks display positions j in order and finds the column shown at position j,
                    // so the rows follow the on-screen column order. Example: columns A, B, C
                    // displayed as C, A, B produce rows C, A, B. The work grows with the square of
                    // the column count.
                    for (int j = 0; j < _dataGridView.treeGridView1.ColumnCount; j++)
                    {
                        for (int i = 0; i < _dataGridView.treeGridView1.ColumnCount; i++)
                        {
                            if (_dataGridView.treeGridView1.Columns[i].DisplayIndex == j)
                            {
                                // Keeps only columns whose Name appears in the field table's
                                // Description column; -1 means not found.
                                int lRow2Fill = MyGalmeBex.FindInDataTable(_FieldTable, "Description", _dataGridView.treeGridView1.Columns[i].Name, 0);
                                if (lRow2Fill > -1)
                                {
                                    dataGridView1.Rows[k].Cells[1].Value = _dataGridView.treeGridView1.Columns[i].HeaderText;
                                    dataGridView1.Rows[k].Cells[1].Tag = _dataGridView.treeGridView1.Columns[i].Name;
                                    if (_dataGridView.treeGridView1.Columns[i].Visible == true)
                                    {
                                        dataGridView1.Rows[k].Cells[1].Style.ForeColor = Color.Black;
                                    }
                                    else
                                    {
                                        dataGridView1.Rows[k].Cells[1].Style.ForeColor = Color.Gray;
                                    }

                                    if (_dataGridView.treeGridView1.Columns[i].Frozen)
                                    {
                                        dataGridView1.Rows[k].Cells[1].Style.Font = fntBold;
                                    }
                                    else
                                    {
                                        dataGridView1.Rows[k].Cells[1].Style.Font = fntRegular;
                                    }
                                    k = k + 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without a source grid, every field-table row becomes a grid row; the shown
                    // text is translated while the Tag keeps the untranslated description.
                    dataGridView1.RowCount = _FieldTable.Rows.Count;
                    for (int i = 0; i < _FieldTable.Rows.Count; i++)
                    {
                        dataGridView1.Rows[i].Cells[1].Value = MyVELVETRO_Tools.TranslateString(_FieldTable.Rows[i]["Description"].ToString(), MyDORVOTRO_Interface, _DLL_Name);
                        dataGridView1.Rows[i].Cells[1].Tag = _FieldTable.Rows[i]["Description"].ToString();
                    }
                }
            }
            else
            {
                // Without a field table, the source grid is required. Each row index is used as a
                // display position and filled from the column shown there; if no column has that
                // DisplayIndex, the row stays empty.
                dataGridView1.RowCount = _dataGridView.treeGridView1.ColumnCount;
                foreach (DataGridViewRow Row in dataGridView1.Rows)
                {
                    for (int j = 0; j < _dataGridView.treeGridView1.ColumnCount; j++)
                    {
                        if (_dataGridView.treeGridView1.Columns[j].DisplayIndex == Row.Index)
                        {
                            Row.Cells[1].Value = _dataGridView.treeGridView1.Columns[j].HeaderText;
                            Row.Cells[1].Tag = _dataGridView.treeGridView1.Columns[j].Name;
                            if (_dataGridView.treeGridView1.Columns[j].Visible == true)
                            {
                                Row.Cells[1].Style.ForeColor = Color.Black;
                            }
                            else
                            {
                                Row.Cells[1].Style.ForeColor = Color.Gray;
                            }
                            if (_dataGridView.treeGridView1.Columns[j].Frozen == true)
                            {
                                Row.Cells[1].Style.Font = fntBold;
                            }
                            else
                            {
                                Row.Cells[1].Style.Font = fntRegular;
                            }
                            break; 
                        }
                    }
                }
            }

            // One triplet is appended per grid; more are added as connectors are chosen.
            AddFilterColumns(dataGridView1);

            toolStripEnableSQLUpdate.Checked = _SQLManual;
            this.SQLWhere.ReadOnly = !_SQLManual;
        }

        /// <summary>
        /// A printable key typed in the criteria area opens the floating editor for the current
        /// cell with that character pre-filled. Tab, Enter, Escape and Space are excluded because
        /// KeyDown or the editor handles them. All other keys go to the quick search, except Enter,
        /// and Space in columns 0 and 1.
        /// </summary>
        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (dataGridView1.CurrentCell.ColumnIndex > 1 && e.KeyChar != '\t' && e.KeyChar != '\r' && e.KeyChar != (char)Keys.Escape && e.KeyChar != ' ')
            {
                CurrColumn = dataGridView1.CurrentCell.ColumnIndex;
                eKeyChar = e.KeyChar.ToString();
                CurrRow = dataGridView1.CurrentCell.RowIndex;
                CallVELVETRO(dataGridView1);
                // Cleared after the editor opens, so a later F2, Space or click does not reuse the
                // character.
                eKeyChar = "";
            }
            else
            {
                if (e.KeyChar == '\r') { return; }
                if (e.KeyChar == ' ' && dataGridView1.CurrentCell.ColumnIndex < 2) { return; }
                ouQuickSearch1.KeyPressAnalizer(e.KeyChar, null, dataGridView1, ref ColumnDescriptionTable, 1, MyDORVOTRO_Interface, "Filter");
            }
        }

        /// <summary>
        /// Escape closes the form, Alt+X clears the filter, and F2 or Space opens the floating
        /// editor in the criteria area. Keys in the checkbox and name columns drive the quick
        /// search.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }

            if (e.Alt == true && e.KeyCode == Keys.X)
            {
                toolStripButtonClearilter.PerformClick();
            }

            if (e.KeyCode == Keys.Return) { return; }

            if (dataGridView1.CurrentCell.ColumnIndex > 1)
            {
                if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Space)
                {
                    CurrColumn = dataGridView1.CurrentCell.ColumnIndex;
                    CurrRow = dataGridView1.CurrentCell.RowIndex;
                    PreviousCurrRow = CurrRow;
                    PreviousCurrColumn = CurrColumn;
                    CallVELVETRO(dataGridView1);
                }
            }
            else
            {
                ouQuickSearch1.KeyDownAnalizer(e.KeyCode, null, dataGridView1, ref _FieldTable, 1, e.Shift);
            }
        }

        /// <summary>
        /// Header clicks are ignored. A click in column 0 toggles the checkbox by hand, because
        /// CellBeginEdit cancels editing there. The same state is mirrored into dataGridView2's
        /// row, both rows are recolored, a default criterion is filled if none exists, and the SQL
        /// is rebuilt; in manual SQL mode the toggle is refused. Clicks in the criteria area open
        /// the floating editor.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 0)
            {
                if (CheckManuallySQLButton())
                {
                    // GetFieldValue treats null as false, so the first click on an untouched row
                    // checks it.
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !GetFieldValue(e.RowIndex, 0, dataGridView1);
                    DisableEnableRow(e.RowIndex, dataGridView1);
                    dataGridView1.RefreshEdit();
                    // The checkbox must be set before SetDefaultCriteria, which does nothing for
                    // unchecked rows.
                    SetDefaultCriteria(e.RowIndex, 2, dataGridView1);
                    dataGridView2.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    DisableEnableRow(e.RowIndex, dataGridView2);
                    SetDefaultCriteria(e.RowIndex, 2, dataGridView2);
                    CreateFilterSQL();
                }
            }
            else
            {
                if (e.ColumnIndex > 1)
                {
                    CurrColumn = e.ColumnIndex; CurrRow = e.RowIndex;
                    CallVELVETRO(dataGridView1);
                }
            }
        }

        /// <summary>
        /// The second grid has no visible checkbox column; only clicks in the criteria area are
        /// handled, and they open the editor on the same row and column.
        /// </summary>
        private void dataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex > 1)
            {
                CurrColumn = e.ColumnIndex; CurrRow = e.RowIndex;
                CallVELVETRO(dataGridView2);
            }
        }

        /// <summary>
        /// Commits the pending cell edit at once instead of waiting for the cell to lose focus.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the XML, clears the dirty flag so FormFilter_FormClosing does not ask for
        /// confirmation, and closes with OK; the caller then reads _FilterXML and _SQL_WHERESring.
        /// </summary>
        private void buttonFilter_Click(object sender, EventArgs e)
        {
            ConstructFilterXML();
            DirtyTracker.IsDirty = false;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Appends one triplet: a combo column for the criterion, a text column for the value and a
        /// combo column for the connector. The combo lists hold the translated texts that
        /// FillGridFromXML, SetDefaultCriteria and the floating editor write into these cells.
        /// Display style Nothing hides the drop-down button; editing goes through the floating
        /// editor. The parameter named dataGridView1 may be either grid.
        /// </summary>
        private void AddFilterColumns(DataGridView dataGridView1)
        {
            DataGridViewComboBoxColumn lColCriteria = new DataGridViewComboBoxColumn();

            dataGridView1.Columns.Add(lColCriteria);
            lColCriteria.Name = "Criteria";
            lColCriteria.FlatStyle = FlatStyle.Flat;
            lColCriteria.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            lColCriteria.Width = 60;

            // Superset of all the criteria that ActivateComboBox offers for any column type; the
            // keys also serve as resource names.
            string[] CriteriaSet = {"=","<>",">",">=","<", "<=","Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with",
                                    "Doesn't Contains","= DateTime","> DateTime","< DateTime","<> DateTime",">= DateTime","<= DateTime","Is null","Is not null",
                                    "Matches any comma separated character value in a list", "Matches any comma separated value in a list","User criteria"};

			string[] CriteriaSetTranslated = new string[CriteriaSet.Length];
			for (int i = 0; i < CriteriaSet.Length; i++)
			{
				try
				{
					CriteriaSetTranslated[i] = LocRM.GetString(CriteriaSet[i]);
				}
				catch { }
				// Falls back to the key when the resource is missing or the lookup throws.
				if (CriteriaSetTranslated[i] == null) { CriteriaSetTranslated[i] = CriteriaSet[i]; }
			}

			lColCriteria.Items.AddRange(CriteriaSetTranslated);

            DataGridViewTextBoxColumn lColFieldVal = new DataGridViewTextBoxColumn();
            dataGridView1.Columns.Add(lColFieldVal);
            lColFieldVal.Name = "Field value";
            lColFieldVal.Width = 190;

            DataGridViewComboBoxColumn lColOrAnd = new DataGridViewComboBoxColumn();
            dataGridView1.Columns.Add(lColOrAnd);
            lColOrAnd.Name = "OR/AND";
            lColOrAnd.Width = 40;
            lColOrAnd.FlatStyle = FlatStyle.Flat;
            lColOrAnd.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            // The blank entry stands for no connector, which ends a field's criteria chain in
            // CreateFilterSQL1.
            String[] OrAndSet = { " ", "OR", "AND" };
            String[] OrAndSetTranslated = new String[OrAndSet.Length];
            for (int i = 0; i < OrAndSet.Length; i++)
            {
				try
				{
					OrAndSetTranslated[i] = LocRM.GetString(OrAndSet[i]);
				}
				catch { }
				if (OrAndSetTranslated[i] == null) { OrAndSetTranslated[i] = OrAndSet[i]; }
			}
            lColOrAnd.Items.AddRange(OrAndSetTranslated);
        }

        /// <summary>
        /// When a grid combo editor opens, DropDown style lets the user type text that is not in
        /// the list.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ((ComboBox)e.Control).DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        /// <summary>
        /// Fills an empty criteria cell of a checked row with a default chosen by column type.
        /// Text-like and ComboButton columns get Contains; combo, numeric, date, period and
        /// checkbox columns get =; image and document columns get Is not null. An existing
        /// criterion, a null checkbox or an unchecked row leaves the cell as it is. The key goes
        /// into Tag and PreviousCriteria, and Value gets the translated label.
        /// </summary>
        private void SetDefaultCriteria(int RowForDefault, int ColForDefault, DataGridView dataGridView1)
        {
            if (dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value != null) { return; }
            if (dataGridView1.Rows[RowForDefault].Cells[0].Value == null) { return; }
            // The checkbox value is compared as text with the string form of false.
            if (dataGridView1.Rows[RowForDefault].Cells[0].Value.ToString() == false.ToString()) { return; }

            string Criteria_Temp = "";

            ColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, dataGridView1.Rows[RowForDefault].Cells[1].Tag.ToString());
            switch (ColumnEditType)
            {
                case ColumnEditTypeENUM.TextBox:
                    Criteria_Temp = "Contains";
                    try { Criteria_Temp = LocRM.GetString("Contains"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Contains";
                    break;
                case ColumnEditTypeENUM.TextBoxButton:
                    Criteria_Temp = "Contains";
                    try { Criteria_Temp = LocRM.GetString("Contains"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Contains";
                    break;
                case ColumnEditTypeENUM.TextBoxButtonWithUpdate:
                    Criteria_Temp = "Contains";
                    try { Criteria_Temp = LocRM.GetString("Contains"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Contains";
                    break;
                case ColumnEditTypeENUM.ComboBox:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.ComboBoxWithTextBox:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.ComboButton:
                    Criteria_Temp = "Contains";
                    try { Criteria_Temp = LocRM.GetString("Contains"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Contains";
                    break;
                case ColumnEditTypeENUM.NumericBox:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.NumericBoxWithoutCalculator:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.DateTimePicker:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.PeriodPicker:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.CheckBox:
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = "=";
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "=";
                    break;
                case ColumnEditTypeENUM.ImagePicker:
                    Criteria_Temp = "Is not null";
                    try { Criteria_Temp = LocRM.GetString("Is not null"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Is not null";
                    break;
                case ColumnEditTypeENUM.DocumentPicker:
                    Criteria_Temp = "Is not null";
                    try { Criteria_Temp = LocRM.GetString("Is not null"); } catch { }
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Value = Criteria_Temp;
                    dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag = "Is not null";
                    break;
            }

            if (dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag != null)
            {
                PreviousCriteria = dataGridView1.Rows[RowForDefault].Cells[ColForDefault].Tag.ToString();
            }
        }

        /// <summary>
        /// Runs after an editor commits. For a connector column it keeps the triplet chain
        /// consistent. A blank connector clears the rest of the row from that column and drops
        /// trailing triplets that no row uses. A non-blank connector appends a triplet when it sits
        /// in the last column, and prefills the next criterion from the previous one. Other columns
        /// only get their color refreshed. The SQL is rebuilt in every case.
        /// </summary>
        private void AddRemoveColumns(int currRow, int currCol, DataGridView dataGridView1)
        {
            DisableEnableRow(currRow, dataGridView1);

            // True for connector columns 4, 7, 10 and so on: (c-1)/3.0 minus the integer (c-1)/3
            // is zero only when c-1 is a multiple of 3. Example: c=7 gives 2.0-2=0, while c=6
            // gives 1.67-1, which is not zero. Column 1 also passes, but editors never open there.
            if (((currCol - 1.0) / 3.0) - ((currCol - 1) / 3) == 0.0)
            {
                if (dataGridView1.Rows[currRow].Cells[currCol].Value == null)
                {
                    ClearRowValues(currRow, currCol, dataGridView1);
                    RemoveRedundantColumns(currCol, dataGridView1);
                }
                else
                {
                    if (dataGridView1.Rows[currRow].Cells[currCol].Value.ToString().Trim() == "")
                    {
                        ClearRowValues(currRow, currCol, dataGridView1);
                        RemoveRedundantColumns(currCol, dataGridView1);
                    }
                    else
                    {
                        if (currCol == dataGridView1.ColumnCount - 1)
                        {
                            AddFilterColumns(dataGridView1);
                            // The new criteria column is currCol+1 and the previous one is
                            // currCol-2. Example: a connector in column 4 copies the criterion
                            // from column 2 into column 5, so a second condition starts with the
                            // same operator.
                            dataGridView1.Rows[currRow].Cells[currCol + 1].Tag = dataGridView1.Rows[currRow].Cells[currCol - 2].Tag;
                            dataGridView1.Rows[currRow].Cells[currCol + 1].Value = dataGridView1.Rows[currRow].Cells[currCol - 2].Value;
                            dataGridView1.Refresh();
                        }
                        else
                        {
                            // The next criterion is filled only when it is empty, so an operator
                            // already chosen is not overwritten.
                            if (dataGridView1.Rows[currRow].Cells[currCol + 1].Value == null)
                            {
                                dataGridView1.Rows[currRow].Cells[currCol + 1].Value = dataGridView1.Rows[currRow].Cells[currCol - 2].Value;
                            }
                            if (dataGridView1.Rows[currRow].Cells[currCol + 1].Tag == null)
                            {
                                dataGridView1.Rows[currRow].Cells[currCol + 1].Tag = dataGridView1.Rows[currRow].Cells[currCol - 2].Tag;
                            }
                        }
                    }
                }
            }
            CreateFilterSQL();
        }

        /// <summary>
        /// Scans connector columns 4, 7, 10 and so on, and at the first one that is empty in every
        /// row removes all columns after it. Example: with columns 0 to 10 and a connector only in
        /// column 4 of some row, column 7 is empty everywhere, so columns 8 to 10 are removed and
        /// the grid ends at column 7.
        /// </summary>
        private void RemoveRedundantColumns(int currCol, DataGridView dataGridView1)
        {
            for (int i = 4; i < dataGridView1.ColumnCount; i += 3)
            {
                if (HaveToHideRightColumns(i, dataGridView1))
                {
                    for (int j = dataGridView1.ColumnCount - 1; j > i; j--)
                    {
                        try
                        {
                            // Removing from the right end keeps the indexes of the columns still
                            // to be removed valid.
                            dataGridView1.Columns.RemoveAt(j);
                        }
                        catch { }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// True when no row has a value in the given column; empty strings count as values.
        /// </summary>
        private bool HaveToHideRightColumns(int currCol, DataGridView dataGridView1)
        {
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                if (dataGridView1.Rows[i].Cells[currCol].Value != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears Value from currCol to the end of the row; Tags are left as they were.
        /// </summary>
        private void ClearRowValues(int currRow, int currCol, DataGridView dataGridView1)
        {
            for (int i = currCol; i < dataGridView1.ColumnCount; i++)
            {
                dataGridView1.Rows[currRow].Cells[i].Value = null;
            }
        }

        /// <summary>
        /// All grid editing is cancelled in the checkbox and criteria columns. The checkbox is
        /// toggled in CellClick, and criteria go through the floating editors; the name column is
        /// read-only already.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == 0) { e.Cancel = true;  return; }
            if (e.ColumnIndex > 1) { e.Cancel = true; }
        }

        /// <summary>
        /// Allows a cell to be edited only when the row is checked and the cells before it in the
        /// chain are filled. Column 2 always passes. A value column needs its criterion, a later
        /// criteria column needs the connector before it, and a connector column needs the cells
        /// two and three to its left. Example: column 6 passes only if column 5 is not blank.
        /// </summary>
        private bool DataExistsInPreviuosFields(int currRow, int currCol, DataGridView dataGridView1)
        {
            if (GetFieldValue(currRow, 0, dataGridView1) == false) { return false; }
            if (currCol < 3) { return true; }

            if (((currCol - 1.0) / 3.0) - ((currCol - 1) / 3) == 0.0)
            {
                if (FieldIsEmpty(currRow, (currCol - 3), dataGridView1))
                {
                    return false;
                }
                if (FieldIsEmpty(currRow, (currCol - 2), dataGridView1))
                {
                    return false;
                }
            }
            if (((currCol - 2.0) / 3.0) - ((currCol - 2) / 3) == 0.0)
            {
                if (FieldIsEmpty(currRow, (currCol - 1), dataGridView1))
                {
                    return false;
                }
            }
            if ((currCol / 3.0) - (currCol / 3) == 0.0)
            {
                if (FieldIsEmpty(currRow, (currCol - 1), dataGridView1))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Null, empty or whitespace-only values count as empty.
        /// </summary>
        private bool FieldIsEmpty(int currRow, int currCol, DataGridView dataGridView1)
        {
            if (dataGridView1.Rows[currRow].Cells[currCol].Value == null) { return true; }
            if (dataGridView1.Rows[currRow].Cells[currCol].Value.ToString().Trim() == "") { return true; }
            return false;
        }

        /// <summary>
        /// Reads a checkbox cell, with null meaning false; the cell must otherwise hold a bool for
        /// the cast.
        /// </summary>
        private bool GetFieldValue(int currRow, int currCol, DataGridView dataGridView1)
        {
            if (dataGridView1.Rows[currRow].Cells[currCol].Value == null) { return false; }
            return (bool)dataGridView1.Rows[currRow].Cells[currCol].Value;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = null;
                for (int j = 2; j < dataGridView1.ColumnCount; j++)
                {
                    dataGridView1.Rows[i].Cells[j].Value = null;
                }
            }
            for (int i = 0; i < dataGridView2.RowCount; i++)
            {
                dataGridView2.Rows[i].Cells[0].Value = null;
                for (int j = 2; j < dataGridView2.ColumnCount; j++)
                {
                    dataGridView2.Rows[i].Cells[j].Value = null;
                }
            }
            _SQL_WHERESring = "";
            SQLWhere.Text = _SQL_WHERESring;
        }

        /// <summary>
        /// Colors the criteria cells black for a checked row and gray otherwise; values are kept.
        /// </summary>
        private void DisableEnableRow(int currRow, DataGridView dataGridView1)
        {
            bool lFieldSelected = GetFieldValue(currRow, 0, dataGridView1);
            for (int j = 2; j < dataGridView1.ColumnCount; j++)
            {
                if (lFieldSelected)
                {
                    dataGridView1.Rows[currRow].Cells[j].Style.ForeColor = Color.Black;
                }
                else
                {
                    dataGridView1.Rows[currRow].Cells[j].Style.ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Returns false after a warning when manual SQL is on, which blocks both opening editors
        /// and toggling fields.
        /// </summary>
        private bool CheckManuallySQLButton()
        {
            if (_SQLManual)
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Manually construct SQL is checked.", MyDORVOTRO_Interface, "VELVETRO"), MyVELVETRO_Tools.TranslateString("Attention!",MyDORVOTRO_Interface, "VELVETRO"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the right floating editor for CurrRow and CurrColumn in the given grid: a fixed
        /// criterion list for criteria columns, an editable value box or a date picker for value
        /// columns, and the blank/OR/AND list for connector columns. Nothing opens in manual SQL
        /// mode or when DataExistsInPreviuosFields rejects the cell. Callers must set CurrRow and
        /// CurrColumn first.
        /// </summary>
        private void CallVELVETRO(DataGridView dataGridView1)
        {
            if (CheckManuallySQLButton() == false)
            {
                return;
            }

            if (DataExistsInPreviuosFields(CurrRow, CurrColumn, dataGridView1))
            {
                // Criteria columns are 2, 5, 8 and so on, where c-2 is a multiple of 3. Example:
                // c=5 gives 1.0-1=0.
                if (CurrColumn == 2 || ((CurrColumn - 2.0) / 3.0) - ((CurrColumn - 2) / 3) == 0.0)
                {
                    ActivateComboBox(ComboBoxStyle.DropDownList, false, dataGridView1);
                }
                else
                {
                    // Value columns are 3, 6, 9 and so on, where c is a multiple of 3.
                    if ((CurrColumn / 3.0) - (CurrColumn / 3) == 0)
                    {
                        // Date and period fields get the date picker. All other types get an
                        // editable combo box, whose list is loaded only when its button is
                        // pressed.
                        ColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, dataGridView1.Rows[CurrRow].Cells[1].Tag.ToString());
                        switch (ColumnEditType)
                        {
                            case ColumnEditTypeENUM.TextBox:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.TextBoxButton:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.TextBoxButtonWithUpdate:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.ComboBox:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.ComboBoxWithTextBox:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.ComboButton:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.NumericBox:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.NumericBoxWithoutCalculator:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.DateTimePicker:
                                ActivateDateTimePicker(dataGridView1);
                                break;
                            case ColumnEditTypeENUM.PeriodPicker:
                                ActivateDateTimePicker(dataGridView1);
                                break;
                            case ColumnEditTypeENUM.CheckBox:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.ImagePicker:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                            case ColumnEditTypeENUM.DocumentPicker:
                                ActivateComboBox(ComboBoxStyle.DropDown, true, dataGridView1);
                                break;
                        }
                    }
                    else
                    {
                        // Connector columns get a fixed list; passing true makes ActivateComboBox
                        // offer blank, OR and AND.
                        if (((CurrColumn - 1.0) / 3.0) - ((CurrColumn - 1) / 3) == 0.0)
                        {
                            ActivateComboBox(ComboBoxStyle.DropDownList, true, dataGridView1);
                        }
                    }
                }
            }
        }

        private void GetColumnInfo()
        {
            if (CurrColumn == 0)
            {
                ColumnEditType = ColumnEditTypeENUM.CheckBox;
            }
        }

        /// <summary>
        /// Moves CurrColumn one step, forward for Tab or back for Shift+Tab, and returns whether it
        /// moved; it stops at the last column going forward and at column 2 going back. eKeyChar
        /// becomes "NONE", so the next editor shows the cell's current value instead of a typed
        /// character.
        /// </summary>
        private bool SetNextCellAfterTabKey(bool IsForvard, DataGridView dataGridView1)
        {
            eKeyChar = "NONE";
            if (IsForvard)
            {
                if (CurrColumn < dataGridView1.ColumnCount - 1)
                {
                    CurrColumn = CurrColumn + 1;
                    return true;
                }
            }
            else
            {
                if (!IsForvard)
                {
                    if (CurrColumn > 2)
                    {
                        CurrColumn = CurrColumn - 1;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hides both floating editors without writing their values back.
        /// </summary>
        public void CloseAllVELVETRO()
        {
            if (comboBox1.Visible)
            {
                comboBox1.Visible = false;
            }

            if (oucDateTimePicker1.Visible)
            {
                oucDateTimePicker1.Visible = false;
            }
        }

        /// <summary>
        /// Positions the shared floating combo box over the current cell and fills it. The cell
        /// rectangle is relative to the grid, so the tab control and split container offsets are
        /// added, plus 3 for the tab page padding. A cell in dataGridView2 also adds the splitter
        /// distance and width, because that grid sits in the right panel. Tag records which grid
        /// owns the box. DropDownList style fills and drops the list now; DropDown style starts
        /// empty and waits for FillComboList.
        /// </summary>
        private void ActivateComboBox(ComboBoxStyle _style, bool Fill_AND_OR, DataGridView dataGridView1)
        {
            if (comboBox1.Visible)
            {
                comboBox1.Visible = false;
            }

            // Making the cell current keeps the grid's selection in step with the editor.
            dataGridView1.CurrentCell = dataGridView1.Rows[CurrRow].Cells[CurrColumn];
            Rectangle myRec = dataGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (dataGridView1.Name == "dataGridView2")
            {
                comboBox1.Left = myRec.X + tabControl1.Left + splitContainer1.Left + 3 + splitContainer1.SplitterDistance + splitContainer1.SplitterWidth;
            }
            else
            {
                comboBox1.Left = myRec.X + tabControl1.Left + splitContainer1.Left + 3;
            }
            comboBox1.Top = myRec.Y + tabControl1.Top + splitContainer1.Top + 3;
            comboBox1.Width = myRec.Width;
            comboBox1.Height = myRec.Height;
            comboBox1.Visible = true;
            comboBox1.comboBox1.Visible = true;

            comboBox1.Tag = dataGridView1.Name;
            comboBox1.comboBox1.DropDownStyle = _style;
            comboBox1.comboBox1.Items.Clear();
            if (_style == ComboBoxStyle.DropDownList)
            {
                if (Fill_AND_OR)
                {
                    CriteriaSet = new string[3] { " ", "OR", "AND" };
                }
                else
                {
                    if (dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag != null)
                    {
                        // The current key is kept in PreviousCriteria before a new one is chosen,
                        // for IsDifferentCriteria.
                        PreviousCriteria = dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag.ToString();
                    }
                    // The criteria list depends on the column type. ComboButton fields are typed
                    // again through DetectStandatdColumnType on the DataTable, and the list for
                    // that result is used.
                    ColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, dataGridView1.Rows[CurrRow].Cells[1].Tag.ToString());
                    if (ColumnEditType == ColumnEditTypeENUM.ComboButton)
                    {
                        ColumnEditType = MyVELVETRO_Tools.DetectStandatdColumnType(_DataTable, dataGridView1.Rows[CurrRow].Cells[1].Tag.ToString());
                    }
                    switch (ColumnEditType)
                    {
                        case ColumnEditTypeENUM.TextBox:
                            CriteriaSet = new string[12] { "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.TextBoxButton:
                            CriteriaSet = new string[12] { "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.TextBoxButtonWithUpdate:
                            CriteriaSet = new string[12] { "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.ComboBox:
                            CriteriaSet = new string[18] { "=", "<>", ">", ">=", "<", "<=", "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.ComboBoxWithTextBox:
                            CriteriaSet = new string[18] { "=", "<>", ">", ">=", "<", "<=", "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.ComboButton:
                            CriteriaSet = new string[12] { "Contains", "Equal", "Not equal", "Start with", "Doesn't start with", "End with", "Doesn't end with", "Doesn't Contains", "Is null", "Is not null", "Matches any comma separated character value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.NumericBox:
                            CriteriaSet = new string[10] { "=", "<>", ">", ">=", "<", "<=", "Is null", "Is not null", "Matches any comma separated value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.NumericBoxWithoutCalculator:
                            CriteriaSet = new string[10] { "=", "<>", ">", ">=", "<", "<=", "Is null", "Is not null", "Matches any comma separated value in a list", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.DateTimePicker:
                            CriteriaSet = new string[15] { "=", ">", "<", "<>", "<=", ">=", "= DateTime",
                                                               "> DateTime", "< DateTime", "<> DateTime", ">= DateTime", "<= DateTime", "Is null", "Is not null", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.PeriodPicker:
                            CriteriaSet = new string[15] { "=", ">", "<", "<>", "<=", ">=", "= DateTime",
                                                               "> DateTime", "< DateTime", "<> DateTime", ">= DateTime", "<= DateTime", "Is null", "Is not null", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.CheckBox:
                            CriteriaSet = new string[5] { "=", "<>", "Is null", "Is not null", "User criteria" };
                            break;
                        case ColumnEditTypeENUM.ImagePicker:
                            CriteriaSet = new string[3] { "Is not null", "Is null","User criteria" };
                            break;
                        case ColumnEditTypeENUM.DocumentPicker:
                            CriteriaSet = new string[3] { "Is not null", "Is null", "User criteria" };
                            break;
                    }
                }

                // Each item shows the translated label and carries the untranslated key, which the
                // change handler stores in the cell Tag. If the type matched no case, CriteriaSet
                // keeps the list loaded last time.
                if (CriteriaSet != null)
                {
                    string[] CriteriaSetTranslated = new string[CriteriaSet.Length];
                    for (int i = 0; i < CriteriaSet.Length; i++)
                    {
                        string lCriteria = "";
						try
						{
							lCriteria = LocRM.GetString(CriteriaSet[i]);
                        }
						catch { }
						if (String.IsNullOrEmpty(lCriteria)) { lCriteria = CriteriaSet[i]; }
                        CriteriaSetTranslated[i] = lCriteria.Trim();
                        comboBox1.comboBox1.Items.Add(new ComboItem(lCriteria, CriteriaSet[i]));
					}
                }

                // Fixed lists open at once.
                comboBox1.comboBox1.DroppedDown = true;
            }

            // A typed character replaces the text, and the box is focused for further typing.
            // Otherwise the box shows the cell's current value or starts blank with no item
            // selected.
            if (eKeyChar != "" && eKeyChar != "NONE")
            {
                comboBox1.comboBox1.Text = eKeyChar;
                comboBox1.comboBox1.Focus();
                comboBox1.comboBox1.SelectionStart = 2;
            }
            else
            {
                if (dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value == null)
                {
                    comboBox1.comboBox1.Text = "";
                    comboBox1.comboBox1.SelectedIndex = -1;
                    comboBox1.comboBox1.Focus();
                }
                else
                {
                    comboBox1.comboBox1.Text = dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value.ToString();
                    comboBox1.comboBox1.Focus();
                }
            }
        }

        /// <summary>
        /// Handles the floating combo box. A button click loads the value list for the grid named
        /// in the box's Tag. Return or Tab writes the choice back to CurrRow and CurrColumn, and
        /// then updates the triplet chain. Tab also moves to the next or previous cell and reopens
        /// the editor. Escape hides the box without writing.
        /// </summary>
        private void comboBox1_OUCComboBoxChanged(object sender, OUCComboBoxEventArgs e)
        {
            if (e.ButtonClicked)
            {
                if (comboBox1.Tag.ToString() == "dataGridView2")
                {
                    FillComboList(dataGridView2);
                }
                else
                {
                    FillComboList(dataGridView1);
                }
            }
            else
            {
                string lNameForSet = "";
                string lComboTag = "";
                int lPresedItemInd = -1;
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    lPresedItemInd = (sender as OUCComboBox).comboBox1.SelectedIndex;
                    try
                    {
                        // Plain string items are not ComboItem, so the cast yields null and the
                        // exception leaves lComboTag empty. This is how value lists and typed text
                        // are told apart from criteria and connector lists, which carry keys.
                        lComboTag = ((sender as OUCComboBox).comboBox1.Items[(sender as OUCComboBox).comboBox1.SelectedIndex] as ComboItem).Tag.ToString();
                    }
                    catch { }
                    if (lComboTag == "")
                    {
                        if (lPresedItemInd != -1)
                        {
                            lNameForSet = comboBox1.comboBox1.Items[lPresedItemInd].ToString();
                            // Account lists read "Account - Name", so only the part before " -" is
                            // stored. Example: "1200 - Bank" becomes "1200".
                            if (IsAccountiField)
                            {
                                int intIndex = lNameForSet.IndexOf(" -");
                                if (intIndex != -1)
                                {
                                    lNameForSet = lNameForSet.Substring(0, intIndex);
                                }
                            }
                        }
                        else
                        {
                            // With no item selected, the typed text is used as it is, both for
                            // display and as the Tag.
                            lNameForSet = comboBox1.comboBox1.Text.ToString();
                        }

                        if (comboBox1.Tag.ToString() == "dataGridView2")
                        {
                            dataGridView2.Rows[CurrRow].Cells[CurrColumn].Value = lNameForSet;
                            dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = lNameForSet;
                        }
                        else
                        {
                            dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value = lNameForSet;
                            dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = lNameForSet;
                        }
                        comboBox1.Visible = false;
                    }
                    else
                    {
                        // A keyed item is written only when one is actually selected: the label
                        // goes to Value and the key to Tag.
                        if (lPresedItemInd != -1)
                        {
                            if (comboBox1.Tag.ToString() == "dataGridView2")
                            {
                                IsDifferentCriteria(PreviousCriteria, lNameForSet, dataGridView2);
                                dataGridView2.Rows[CurrRow].Cells[CurrColumn].Value = e.ComboBoxValue;
                                dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = lComboTag;
                            }
                            else
                            {
                                IsDifferentCriteria(PreviousCriteria, lNameForSet, dataGridView1); 
                                dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value = e.ComboBoxValue;
                                dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = lComboTag;
                            }
                            comboBox1.Visible = false;
                        }
                    }
                }

                // Return leaves the cursor on the edited cell and updates the chain.
                if (e.PressedKey == Keys.Return)
                {
                    if (comboBox1.Tag.ToString() == "dataGridView2")
                    {
                        dataGridView2.CurrentCell = dataGridView2.Rows[CurrRow].Cells[CurrColumn];
                        AddRemoveColumns(CurrRow, CurrColumn, dataGridView2);
                    }
                    else
                    {
                        dataGridView1.CurrentCell = dataGridView1.Rows[CurrRow].Cells[CurrColumn];
                        AddRemoveColumns(CurrRow, CurrColumn, dataGridView1);
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Tab)
                    {
                        if (((CurrColumn - 1.0) / 3.0) - ((CurrColumn - 1) / 3) == 0.0)  // not has to fire for opperand forworded tab
                        {
                            // Tab on a connector set to blank stops here without updating or
                            // moving, since DataExistsInPreviuosFields would refuse the next
                            // criteria cell anyway.
                            if (e.ComboBoxValue == " ") { return; }
                        }

                        // The chain is updated before moving, so the next triplet exists when Tab
                        // reaches it.
                        if (comboBox1.Tag.ToString() == "dataGridView2")
                        {
                            AddRemoveColumns(CurrRow, CurrColumn, dataGridView2);
                            if (SetNextCellAfterTabKey((!e.Shift), dataGridView2))
                            {
                                dataGridView2.CurrentCell = dataGridView2.Rows[CurrRow].Cells[CurrColumn];
                                CallVELVETRO(dataGridView2);
                            }
                        }
                        else
                        {
                            AddRemoveColumns(CurrRow, CurrColumn, dataGridView1);
                            if (SetNextCellAfterTabKey((!e.Shift), dataGridView1))
                            {
                                dataGridView1.CurrentCell = dataGridView1.Rows[CurrRow].Cells[CurrColumn];
                                CallVELVETRO(dataGridView1);
                            }
                        }
                    }
                    else
                    {
                        // Escape discards the text in the box but still runs AddRemoveColumns for
                        // the cell's existing value.
                        if (e.PressedKey == Keys.Escape)
                        {
                            comboBox1.Visible = false;
                            if (comboBox1.Tag.ToString() == "dataGridView2")
                            {
                                AddRemoveColumns(CurrRow, CurrColumn, dataGridView2);
                            }
                            else
                            {
                                AddRemoveColumns(CurrRow, CurrColumn, dataGridView1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opening quote for string literals: N' (a Unicode literal in T-SQL) normally, and a plain
        /// quote when ConstructForDotNet is set.
        /// </summary>
        private string NApostrophe()
        {
            if (ConstructForDotNet)
            {
                return "'";
            }
            else
            {
                return "N'";
            }
        }

        /// <summary>
        /// Builds the WHERE clause that narrows a value list by the text typed in the combo box,
        /// using the field's current criterion. Text criteria become a LIKE on the typed text, with
        /// a leading % for the contains forms and a trailing one for all forms. Date, null, list
        /// and user criteria add no condition, and neither does any criterion on a date or period
        /// column, judged by the shared ColumnEditType. Other criteria such as = or &gt; go between
        /// the field and the typed text as written.
        /// </summary>
        private string ConstructWhere(string TablName, string FieldName, string Criteria, string ComboText)
        {
            if (Criteria != "" && ComboText != "")
            {
                // Single quotes are doubled so the typed text stays inside the literal.
                string lLikeText = ComboText.Trim().Replace("'", "''");
                switch (Criteria)
                {
                    case "Contains":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + "%" + lLikeText + "%'";
                    case "Equal":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "Not equal":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "Start with":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "Doesn't start with":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "End with":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "Doesn't end with":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + lLikeText + "%'";
                    case "Doesn't Contains":
                        return " WHERE " + TablName + ".[" + FieldName + "] LIKE " + NApostrophe() + "%" + lLikeText + "%'";
                    case "= DateTime":
                        break;
                    case "> DateTime":
                        break;
                    case "< DateTime":
                        break;
                    case "<> DateTime":
                        break;
                    case ">= DateTime":
                        break;
                    case "<= DateTime":
                        break;
                    case "Is empty":
                        break;
                    case "Is null":
                        break;
                    case "Is not null":
                        break;
                    case "Matches any comma separated value in a list":
                        break;
                    case "Matches any comma separated character value in a list":
                        break;
                    case "User criteria":
                        break;
                    default:
                        switch (ColumnEditType) 
                        { 
                            case ColumnEditTypeENUM.DateTimePicker:
                                break;
                            case ColumnEditTypeENUM.PeriodPicker:
                                break;
                            default:
                                return " WHERE " + TablName + ".[" + FieldName + "] " + Criteria + " " + ComboText.Trim();
                        }
                        break;
                }
            }
            // An empty criterion or empty text returns an empty string, so the list is not
            // narrowed.
            return "";
        }

        /// <summary>
        /// Special value list for account fields. It applies when the field's row in _FieldTable
        /// links OA_AccountsID to the Account field of OA_Accounts, or when the table is
        /// ViewOA_Accounts and the field is Account. The list is then filled with "Account - Name"
        /// entries whose account starts with the typed text, and IsAccountiField is set. Returns
        /// true only when that list was loaded.
        /// </summary>
        private bool FillStandardFileds(string FieldName)
        {
            if (_FieldTable == null) { return false; }

            int Row2FillIndex = MyGalmeBex.FindInDataTable(_FieldTable, "Description", FieldName, 0);
            if (Row2FillIndex == -1) { return false; }

            if ((_FieldTable.Rows[Row2FillIndex]["Field"].ToString() == "OA_AccountsID" &&
                 _FieldTable.Rows[Row2FillIndex]["RelatedField"].ToString() == "Account" &&
                 _FieldTable.Rows[Row2FillIndex]["RelatedTable"].ToString() == "OA_Accounts") ||
                (_TableName == "ViewOA_Accounts" && FieldName == "Account"))
            {
                comboBox1.comboBox1.Items.Clear();
                System.Data.DataTable TableForFill = new DataTable();
                try
                {
                    // For SqlCe, the view definition is read from OA_Views and used inline as a
                    // derived table named ViewOA_Accounts; the SqlClient path queries the view
                    // directly.
                    if (IsDBCe)
                    {
                        _CeDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter("SELECT " +
                                                                                      (ComboButtonListItemsCount == 0 ? "" : " TOP(" + ComboButtonListItemsCount.ToString() + ")  ") +
                                                                                      "  [Account],[Name] FROM (" +
                                                                                      MyGalmeBex.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_Accounts'", _CeConnection) +
                                                                                      ") AS [ViewOA_Accounts] WHERE [ViewOA_Accounts].[Account] LIKE N'" + comboBox1.comboBox1.Text.Replace("'", "''") + "%'",
                                                                                      _CeConnection);
                        _CeDataAdapter.Fill(TableForFill);
                    }
                    else
                    {
                        _DataAdapter = new System.Data.SqlClient.SqlDataAdapter("SELECT " +
                                                                                 (ComboButtonListItemsCount == 0 ? "" : " TOP(" + ComboButtonListItemsCount.ToString() + ")  ") +
                                                                                 " [Account],[Name] FROM [ViewOA_Accounts] WHERE [ViewOA_Accounts].[Account] LIKE N'" + comboBox1.comboBox1.Text.Replace("'", "''") + "%'",
                                                                                 _Connection);
                        _DataAdapter.Fill(TableForFill);
                    }

                    for (int i = 0; i < TableForFill.Rows.Count; i++)
                    {
                        comboBox1.comboBox1.Items.Add(TableForFill.Rows[i]["Account"].ToString() + " - " + TableForFill.Rows[i]["Name"].ToString());
                    }
                    IsAccountiField = true;
                    return true;
                }
                catch { }
            }
            // A failing query is swallowed and returns false, so FillComboList goes on to the
            // normal value list.
            return false;
        }

        /// <summary>
        /// Loads the values of the current field for a value cell, narrowed by the typed text
        /// through ConstructWhere. Account fields get the special list. With ConstructForDotNet the
        /// values come from _DataTable rows as they are, duplicates included. Otherwise they come
        /// from SqlCe, grouped and ordered, or from SqlClient with DISTINCT. Only value columns are
        /// handled.
        /// </summary>
        private void FillComboList(DataGridView dataGridView1)
        {
            IsAccountiField = false;
            if ((CurrColumn / 3.0) - (CurrColumn / 3) == 0.0)
            {
                // The criterion key and the typed text are read before the box is cleared below.
                string lCriteria = dataGridView1.Rows[CurrRow].Cells[CurrColumn - 1].Tag.ToString();
                string lComboText = comboBox1.comboBox1.Text;
                string lFieldName = dataGridView1.Rows[CurrRow].Cells[1].Tag.ToString();

                if (FillStandardFileds(lFieldName)) { return; }

                DataTable TableForFill = new DataTable();
                comboBox1.comboBox1.Text = "";
                comboBox1.comboBox1.Items.Clear();
                if (ConstructForDotNet)
                {
                    foreach (DataRow r in _DataTable.Rows)
                    {
                        comboBox1.comboBox1.Items.Add(r[lFieldName].ToString());
                    }
                    TableForFill = null;
                }
                else
                {
                    string lViewWithFields;
                    if (IsDBCe)
                    {
                        try
                        {
                            lViewWithFields = MyGalmeBex.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + _TableName + "'", _CeConnection);
                            // When the table name has a stored view definition, the query runs
                            // against that definition as a subquery aliased with the table name;
                            // otherwise it runs against the table itself.
                            if (lViewWithFields != "")
                            {
                                _CeDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter("SELECT " +
                                                                                              (ComboButtonListItemsCount == 0 ? "" : " TOP(" + ComboButtonListItemsCount.ToString() + ")  ") +
                                                                                              " [" + lFieldName + "] FROM (" + lViewWithFields
                                                                                              + ") AS " + _TableName + ConstructWhere(_TableName, lFieldName, lCriteria, lComboText) +
                                                                                              " GROUP BY [" + lFieldName + "] ORDER BY [" + lFieldName + "]", _CeConnection);
                            }
                            else
                            {
                                _CeDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter("SELECT " +
                                                                                              (ComboButtonListItemsCount == 0 ? "" : " TOP(" + ComboButtonListItemsCount.ToString() + ")  ") +
                                                                                              " [" + lFieldName + "] FROM " + _TableName + ConstructWhere(_TableName, lFieldName, lCriteria, lComboText) +
                                                                                              " GROUP BY [" + lFieldName + "] ORDER BY [" + lFieldName + "]", _CeConnection);
                            }
                            _CeDataAdapter.Fill(TableForFill);
                        }
                        catch { }
                    }
                    else if (IsDB)
                    {
                        try
                        {
                            _DataAdapter = new System.Data.SqlClient.SqlDataAdapter("SELECT  DISTINCT " +
                                                                                     (ComboButtonListItemsCount == 0 ? "" : " TOP(" + ComboButtonListItemsCount.ToString() + ")  ") +
                                                                                     " [" + lFieldName + "] FROM " + _TableName + ConstructWhere(_TableName, lFieldName, lCriteria, lComboText), _Connection);
                            _DataAdapter.Fill(TableForFill);
                        }
                        catch { }
                    }
                    else { return; }

                    // An empty or failed query leaves the list empty.
                    if (TableForFill.Rows.Count == 0) { return; }

                    // For a column detected as CheckBox, "False" becomes 0 and anything else
                    // becomes 1, so the stored value is numeric.
                    if (MyVELVETRO_Tools.DetectStandatdColumnType(TableForFill, TableForFill.Columns[0].ToString()) == ColumnEditTypeENUM.CheckBox)
                    {
                        for (int i = 0; i < TableForFill.Rows.Count; i++)
                        {
                            if (TableForFill.Rows[i][0] == null)
                            {
                                comboBox1.comboBox1.Items.Add(0);
                            }
                            else
                            {
                                if (TableForFill.Rows[i][0].ToString() == "False")
                                {
                                    comboBox1.comboBox1.Items.Add(0);
                                }
                                else
                                {
                                    comboBox1.comboBox1.Items.Add(1);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < TableForFill.Rows.Count; i++)
                        {
                            comboBox1.comboBox1.Items.Add(TableForFill.Rows[i][0].ToString());
                        }
                    }
                    TableForFill = null;
                }
            }
        }

        /// <summary>
        /// For date-picker fields only, clears the value next to a criteria cell when the criterion
        /// switches between a plain operator (two characters or fewer, such as = or &gt;=) and a
        /// DateTime form (longer, such as &gt; DateTime). The two kinds store the value in
        /// different formats, date only versus date and time. Is null and Is not null leave the
        /// value. Example: previous "=" and new "&gt; DateTime" clear column CurrColumn+1.
        /// </summary>
        private void IsDifferentCriteria(string _PreviousCriteria, string _NewCritria, DataGridView dataGridView1)
        {
            ColumnEditTypeENUM lColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, dataGridView1.Rows[CurrRow].Cells[1].Tag.ToString());
            if (lColumnEditType != ColumnEditTypeENUM.DateTimePicker)
            {
                return;
            }

            if (CurrColumn == 2 || ((CurrColumn - 2.0) / 3.0) - ((CurrColumn - 2) / 3) == 0.0)
            {
                if (_NewCritria == "Is null" || _NewCritria == "Is not null") { return; }

                if (_PreviousCriteria.ToString().Length <= 2)
                {
                    if (_NewCritria.ToString().Length > 2)
                    {
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn + 1].Value = null;
                    }
                }
                else
                {
                    if (_PreviousCriteria.ToString().Length > 2 && _NewCritria.ToString().Length <= 2)
                    {
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn + 1].Value = null;
                    }
                }
            }
        }

        /// <summary>
        /// Positions the floating date picker over the current cell using the same offsets as
        /// ActivateComboBox. The start value is parsed from the cell Tag, which holds the date last
        /// chosen; a missing or unparsable Tag gives the current time. IsDateTimeValue chooses
        /// DateTimeFormat or DateFormat. A digit that opened the editor is re-sent with SendKeys,
        /// so it becomes the first keystroke in the picker.
        /// </summary>
        private void ActivateDateTimePicker(DataGridView dataGridView1)
        {
            if (oucDateTimePicker1.Visible)
            {
                oucDateTimePicker1.Visible = false;
            }

            dataGridView1.CurrentCell = dataGridView1.Rows[CurrRow].Cells[CurrColumn];
            Rectangle myRec = dataGridView1.GetCellDisplayRectangle(CurrColumn, CurrRow, true);
            if (dataGridView1.Name == "dataGridView2")
            {
                oucDateTimePicker1.Left = myRec.X + tabControl1.Left + splitContainer1.Left + 3 + splitContainer1.SplitterDistance + splitContainer1.SplitterWidth;
            }
            else
            {
                oucDateTimePicker1.Left = myRec.X + tabControl1.Left + splitContainer1.Left + 3;
            }
            oucDateTimePicker1.Top = myRec.Y + tabControl1.Top + splitContainer1.Top + 3;
            oucDateTimePicker1.Width = myRec.Width;
            oucDateTimePicker1.Height = myRec.Height;
            oucDateTimePicker1.Tag = dataGridView1.Name;

            DateTime lDateForComboBox = DateTime.Now;
            try
            {
                if (dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag == null || dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag == (object)"")
                {
                    lDateForComboBox = DateTime.Now;
                }
                else
                {
                    // The Tag is parsed back from its string form using the current culture.
                    lDateForComboBox = DateTime.Parse(dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag.ToString());
                }
            }
            catch { }

            oucDateTimePicker1.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            if (IsDateTimeValue(CurrRow, CurrColumn, dataGridView1) == true)
            {
                oucDateTimePicker1.dateTimePicker1.CustomFormat = DateTimeFormat;
            }
            else
            {
                oucDateTimePicker1.dateTimePicker1.CustomFormat = DateFormat;
            }

            oucDateTimePicker1.dateTimePicker1.Checked = true;
            oucDateTimePicker1.dateTimePicker1.Value = lDateForComboBox;

            oucDateTimePicker1.Visible = true;
            oucDateTimePicker1.dateTimePicker1.Visible = true;
            oucDateTimePicker1.dateTimePicker1.Focus();

            if (eKeyChar != "" && eKeyChar != "NONE" && char.IsDigit(eKeyChar[0]))
            {
                SendKeys.Send(eKeyChar[0].ToString());
            }
        }

        /// <summary>
        /// Return or Tab stores the picked date: Value gets the text in the picker's format, and
        /// Tag gets the DateTime, cut to midnight when the criterion is a plain operator. The SQL
        /// is rebuilt and the picker hidden; Tab then moves to the next or previous cell and opens
        /// its editor. Escape only hides the picker.
        /// </summary>
        private void oucDateTimePicker1_OUCDateTimePickerChanged(object sender, OUCDateTimePickerEventArgs e)
        {
            if (e.PressedKey == Keys.Return)
            {
                if (oucDateTimePicker1.Visible)
                {
                    if (oucDateTimePicker1.Tag.ToString() == "dataGridView2")
                    {
                        dataGridView2.Rows[CurrRow].Cells[CurrColumn].Value = e.DateTimePickerValue.ToString(oucDateTimePicker1.dateTimePicker1.CustomFormat);
                        dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue;
                        if (IsDateTimeValue(CurrRow, CurrColumn, dataGridView2) == false)
                        {
                            dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue.Date;
                        }
                    }
                    else
                    {
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value = e.DateTimePickerValue.ToString(oucDateTimePicker1.dateTimePicker1.CustomFormat);
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue;
                        if (IsDateTimeValue(CurrRow, CurrColumn, dataGridView1) == false)
                        {
                            dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue.Date;
                        }
                    }
                    CreateFilterSQL();
                    oucDateTimePicker1.Visible = false;
                }
            }
            else
            {
                if (e.PressedKey == Keys.Tab)
                {
                    if (oucDateTimePicker1.Tag.ToString() == "dataGridView2")
                    {
                        dataGridView2.Rows[CurrRow].Cells[CurrColumn].Value = e.DateTimePickerValue.ToString(oucDateTimePicker1.dateTimePicker1.CustomFormat);
                        dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue;
                        if (IsDateTimeValue(CurrRow, CurrColumn, dataGridView2) == false)
                        {
                            dataGridView2.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue.Date;
                        }
                        CreateFilterSQL();
                        oucDateTimePicker1.Visible = false;
                        if (SetNextCellAfterTabKey((!e.Shift), dataGridView2))
                        {
                            // CallVELVETRO runs before the current cell is moved here; the editor
                            // it opens makes the cell current itself.
                            CallVELVETRO(dataGridView2);
                            dataGridView2.CurrentCell = dataGridView2.Rows[CurrRow].Cells[CurrColumn];
                        }
                    }
                    else
                    {
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn].Value = e.DateTimePickerValue.ToString(oucDateTimePicker1.dateTimePicker1.CustomFormat);
                        dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue;
                        if (IsDateTimeValue(CurrRow, CurrColumn, dataGridView1) == false)
                        {
                            dataGridView1.Rows[CurrRow].Cells[CurrColumn].Tag = e.DateTimePickerValue.Date;
                        }
                        CreateFilterSQL();
                        oucDateTimePicker1.Visible = false;
                        if (SetNextCellAfterTabKey((!e.Shift), dataGridView1))
                        {
                            CallVELVETRO(dataGridView1);
                            dataGridView1.CurrentCell = dataGridView1.Rows[CurrRow].Cells[CurrColumn];
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Escape)
                    {
                        oucDateTimePicker1.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Looks at the criteria cell to the left of a value cell, which must hold a value. The
        /// plain operators =, &gt;, &lt;, &lt;&gt;, &lt;= and &gt;= mean date only, and anything
        /// else means date and time. Example: "&gt;=" returns false, while "&gt;= DateTime" returns
        /// true.
        /// </summary>
        private bool IsDateTimeValue(int CurrentRowIndex, int CurrentColIndex, DataGridView dataGridView1)
        {
            if (dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == "=" || dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == ">" ||
                 dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == "<" || dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == "<>" ||
                 dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == "<=" || dataGridView1.Rows[CurrentRowIndex].Cells[CurrentColIndex - 1].Value.ToString() == ">=")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Writes the current state into _FilterXML and refreshes the XML tab. The root MainInfo
        /// holds the SQL text (also copied into _SQL_WHERESring), the manual flag, the join mode,
        /// and a Fields element with one Field per checked row of dataGridView1. Each Field holds
        /// CriteriaPart elements with criterion key, value, value tag and connector key.
        /// XML_To_Grid reads these same names back.
        /// </summary>
        private void ConstructFilterXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration lDeclaration = doc.CreateXmlDeclaration("1.0", null, null);
            doc.AppendChild(lDeclaration);

            XmlElement lMainInfo = doc.CreateElement("MainInfo");
            _SQL_WHERESring = SQLWhere.Text;
            lMainInfo.SetAttribute("SQL_WHERESring", SQLWhere.Text);
            lMainInfo.SetAttribute("SQL_WHEREManual", _SQLManual.ToString());
            // Tag holds the join key set by AdditionalFilter; null means that method never ran.
            if (toolStripComboBoxAddFilter.Tag != null)
            {
                lMainInfo.SetAttribute("AdditionalFilter", toolStripComboBoxAddFilter.Tag.ToString());
            }
            else
            {
                lMainInfo.SetAttribute("AdditionalFilter", "");
            }
            doc.AppendChild(lMainInfo);

            XmlElement xmlElmFields = doc.CreateElement("Fields");
            lMainInfo.AppendChild(xmlElmFields);
            for (int currRow = 0; currRow < dataGridView1.RowCount; currRow++)
            {
                if (GetFieldValue(currRow, 0, dataGridView1))
                {
                    XmlElement xmlElmField = doc.CreateElement("Field");
                    xmlElmField.SetAttribute("FieldName", dataGridView1.Rows[currRow].Cells[1].Tag.ToString());
                    // Walks the triplets from column 2. It stops at the first empty criterion, or
                    // after writing a part whose connector Value is empty, so only the chain the
                    // user built is saved.
                    for (int currCol = 2; currCol < dataGridView1.ColumnCount; currCol += 3)
                    {
                        if (dataGridView1.Rows[currRow].Cells[currCol].Value == null)
                        {
                            break;
                        }

                        XmlElement xmlElmCriteria = doc.CreateElement("CriteriaPart");
                        xmlElmCriteria.SetAttribute("Criteria", dataGridView1.Rows[currRow].Cells[currCol].Tag == null ? null : dataGridView1.Rows[currRow].Cells[currCol].Tag.ToString());
                        xmlElmCriteria.SetAttribute("FieldValue", dataGridView1.Rows[currRow].Cells[currCol + 1].Value == null ? null : dataGridView1.Rows[currRow].Cells[currCol + 1].Value.ToString());
                        xmlElmCriteria.SetAttribute("FieldTag", dataGridView1.Rows[currRow].Cells[currCol + 1].Tag == null ? null : dataGridView1.Rows[currRow].Cells[currCol + 1].Tag.ToString());
                        xmlElmCriteria.SetAttribute("OrAnd", dataGridView1.Rows[currRow].Cells[currCol + 2].Tag == null ? null : dataGridView1.Rows[currRow].Cells[currCol + 2].Tag.ToString());
                        xmlElmField.AppendChild(xmlElmCriteria);
                        if (dataGridView1.Rows[currRow].Cells[currCol + 2].Value == null)
                        {
                            break;
                        }
                    }
                    xmlElmFields.AppendChild(xmlElmField);
                }
            }

            // The additional section is written only for a non-empty join key, which XML_To_Grid
            // also checks before reading it back.
            if (toolStripComboBoxAddFilter.Tag != null && toolStripComboBoxAddFilter.Tag.ToString() != "")
            {
                XmlElement xmlElmAddFields = doc.CreateElement("AdditionalFields");
                lMainInfo.AppendChild(xmlElmAddFields);
                for (int currRow = 0; currRow < dataGridView2.RowCount; currRow++)
                {
                    if (GetFieldValue(currRow, 0, dataGridView2))
                    {
                        XmlElement xmlElmField = doc.CreateElement("AdditionalField");
                        xmlElmField.SetAttribute("FieldName", dataGridView2.Rows[currRow].Cells[1].Tag.ToString());
                        for (int currCol = 2; currCol < dataGridView2.ColumnCount; currCol += 3)
                        {
                            if (dataGridView2.Rows[currRow].Cells[currCol].Value == null)
                            {
                                break;
                            }

                            XmlElement xmlElmCriteria = doc.CreateElement("CriteriaPart");
                            xmlElmCriteria.SetAttribute("Criteria", dataGridView2.Rows[currRow].Cells[currCol].Tag == null ? null : dataGridView2.Rows[currRow].Cells[currCol].Tag.ToString());
                            xmlElmCriteria.SetAttribute("FieldValue", dataGridView2.Rows[currRow].Cells[currCol + 1].Value == null ? null : dataGridView2.Rows[currRow].Cells[currCol + 1].Value.ToString());
                            xmlElmCriteria.SetAttribute("FieldTag", dataGridView2.Rows[currRow].Cells[currCol + 1].Tag == null ? null : dataGridView2.Rows[currRow].Cells[currCol + 1].Tag.ToString());
                            xmlElmCriteria.SetAttribute("OrAnd", dataGridView2.Rows[currRow].Cells[currCol + 2].Tag == null ? null : dataGridView2.Rows[currRow].Cells[currCol + 2].Tag.ToString());
                            xmlElmField.AppendChild(xmlElmCriteria);
                            if (dataGridView2.Rows[currRow].Cells[currCol + 2].Value == null)
                            {
                                break;
                            }
                        }
                        xmlElmAddFields.AppendChild(xmlElmField);
                    }
                }
            }
            _FilterXML = doc.OuterXml;

			System.Xml.Linq.XDocument formated = System.Xml.Linq.XDocument.Parse(_FilterXML);
			richTextBoxXML.Text = formated.ToString();
            ColoringSQL_String();
            ColoringXML_String();
		}

        /// <summary>
        /// Rebuilds the WHERE text and then the XML. In manual mode the text box is taken as it is
        /// and the XML is not touched. Otherwise the main grid gives the base condition, and a
        /// non-empty result from the second grid is joined to it when a join mode is set. Example:
        /// main [T].[A]=1, additional [T].[B]=2 and join AND give ([T].[A]=1), AND and ([T].[B]=2)
        /// on three lines. The join Tag must be set, which AdditionalFilter does during setup.
        /// </summary>
        private void CreateFilterSQL()
        {
            if (_SQLManual)
            {
                _SQL_WHERESring = SQLWhere.Text;
                return;
            }

            _SQL_WHERESring = "";
            _SQL_WHERESring = CreateFilterSQL1(dataGridView1);
            if (toolStripComboBoxAddFilter.Tag.ToString() != "")
            {
                string _AdditionalWhere = CreateFilterSQL1(dataGridView2);
                if (_AdditionalWhere.Trim().ToString() != "")
                {
                    _SQL_WHERESring =  "(" + _SQL_WHERESring + ") \r\n " + toolStripComboBoxAddFilter.Tag.ToString() + " \r\n (" + _AdditionalWhere + ")";
                }
            }

            SQLWhere.Text = _SQL_WHERESring;
            ConstructFilterXML();
        }

        /// <summary>
        /// Upper-cases values for T-SQL text comparisons, which wrap the field in UPPER(); in
        /// ConstructForDotNet mode the value is left as typed and the field is not wrapped.
        /// </summary>
        private string ValueToUpper(string pValue)
        {
            if (ConstructForDotNet)
            {
                return pValue;
            }
             else
            {
                return pValue.ToUpper();
            }
        }

        /// <summary>
        /// Turns one grid into a WHERE fragment. For each checked row it walks the triplets, turns
        /// each criterion and value into a clause, and joins the clauses with their connectors. A
        /// row with several clauses is wrapped in parentheses, and rows are joined with AND on
        /// separate lines. Example: field Name on table T with Contains "ab" OR Start with "x"
        /// gives (UPPER([T].[Name]) LIKE N'%AB%' OR UPPER([T].[Name]) LIKE N'X%').
        /// </summary>
        private string CreateFilterSQL1(DataGridView dataGridView1)
        {
            string lSQLString = "";
            string lCriteria = "";
            string lFieldValue = "";
            string lPreviousAndOR = "";
            string lSQL_WHEREString = "";

            for (int currRow = 0; currRow < dataGridView1.RowCount; currRow++)
            {
                if (GetFieldValue(currRow, 0, dataGridView1))
                {
                    // The column type decides how operator criteria such as = are rendered; it is
                    // written to the shared ColumnEditType field.
                    ColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, dataGridView1.Rows[currRow].Cells[1].Tag.ToString());
                    lSQLString = "";
                    FieldLineIsComplex = false;
                    // "Start" marks the first clause, which gets no leading connector. After each
                    // clause it becomes that triplet's connector key, and an empty connector ends
                    // the row's chain at the next triplet.
                    lPreviousAndOR = "Start";
                    for (int currCol = 2; currCol < dataGridView1.ColumnCount; currCol += 3)
                    {
                        lCriteria = "";
                        lFieldValue = "";
                        // A non-empty value Tag wins over the shown Value: dates keep their
                        // DateTime there, and cell-filter lists keep their raw text.
                        if (dataGridView1.Rows[currRow].Cells[currCol + 1].Value != null)
                        {
                            lFieldValue = dataGridView1.Rows[currRow].Cells[currCol + 1].Value.ToString();
                        }
                        if (dataGridView1.Rows[currRow].Cells[currCol + 1].Tag != null)
                        {
                            if (dataGridView1.Rows[currRow].Cells[currCol + 1].Tag.ToString() != "")
                            {
                                lFieldValue = dataGridView1.Rows[currRow].Cells[currCol + 1].Tag.ToString();
                            }
                        }

                        if (dataGridView1.Rows[currRow].Cells[currCol].Tag != null)
                        {
                            lCriteria = dataGridView1.Rows[currRow].Cells[currCol].Tag.ToString();
                        }
                        // Without a value, only criteria that need none are kept. Other criteria
                        // skip this triplet, and the next triplet is joined with the connector
                        // that came before the skipped one.
                        if (lFieldValue == "")
                        {
                            switch (lCriteria)
                            {
                                case "Equal":
                                case "Not equal":
                                case "Is empty":
                                case "Is null":
                                case "Is not null":
                                    break;
                                default:
                                    continue;
                            }
                        }

                        // Stops the row at the first triplet after a blank connector, at an empty
                        // criterion, or at a hidden criteria column.
                        if (lPreviousAndOR != "" && lCriteria != "" && dataGridView1.Columns[currCol].Visible == true)
                        {
                            switch (lCriteria)
                            {
                                case "= DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "= DateTime", lFieldValue);
                                    break;
                                case "> DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), ">", lFieldValue);
                                    break;
                                case "< DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "<", lFieldValue);
                                    break;
                                case "<> DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "<>", lFieldValue);
                                    break;
                                case ">= DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), ">=", lFieldValue);
                                    break;
                                case "<= DateTime":
                                    lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "<=", lFieldValue);
                                    break;
                                case "Contains":
                                    // Contains and the other LIKE forms compare the upper-cased
                                    // value with UPPER(field) through TSQL_Like, which also
                                    // escapes wildcard characters.
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), TSQL_Like("%", ValueToUpper(lFieldValue), "%"), true);
                                    break;
                                case "Equal":
                                    // Equal and Not equal compare the upper-cased value as a
                                    // quoted literal; an empty value gives ='' or <>''.
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "=" + NApostrophe() + ValueToUpper(lFieldValue).Replace("'", "''") + "'", true);
                                    break;
                                case "Not equal":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "<>" + NApostrophe() + ValueToUpper(lFieldValue).Replace("'", "''") + "'", true);
                                    break;
                                case "Doesn't Contains":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " NOT " + TSQL_Like("%", ValueToUpper(lFieldValue), "%"), true);
                                    break;
                                case "Start with":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), TSQL_Like("", ValueToUpper(lFieldValue), "%"), true);
                                    break;
                                case "Doesn't start with":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " NOT " + TSQL_Like("", ValueToUpper(lFieldValue), "%"), true);
                                    break;
                                case "End with":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), TSQL_Like("%", ValueToUpper(lFieldValue), ""), true);
                                    break;
                                case "Doesn't end with":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " NOT " + TSQL_Like("%", ValueToUpper(lFieldValue), ""), true);
                                    break;
                                case "Is empty":
                                    // Is empty compares with an empty literal, and the null tests
                                    // need no value.
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), "=''");
                                    break;
                                case "Is null":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " Is null ");
                                    break;
                                case "Is not null":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " Is not null ");
                                    break;
                                case "Matches any comma separated value in a list":
                                    // The list is inserted as typed, so numbers need no quotes:
                                    // "1,2" gives IN (1,2).
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " IN (" + lFieldValue + ")");
                                    break;
                                // For NumericBox columns the list is used as it is; for other
                                // types each item is quoted by SetApostropheBeteenCommas, so "a,b"
                                // gives IN (N'a',N'b').
                                case "Matches any comma separated character value in a list":
                                    if (ColumnEditType == ColumnEditTypeENUM.NumericBox)
                                    {
                                        lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " IN (" + lFieldValue + ")");
                                    }
                                    else
                                    {
                                        lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " IN (" + SetApostropheBeteenCommas(lFieldValue.Replace("'", "''"))  + ")");
                                    }
                                    break;
                                // User criteria appends the value text after the field name as
                                // written. Example: "BETWEEN 1 AND 5" gives [T].[A] BETWEEN 1 AND
                                // 5.
                                case "User criteria":
                                    lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), " " + lFieldValue);
                                    break;
                                default:
                                    // Plain operators: date and period columns go through
                                    // DateFieldNameInSQLString, and other columns get field,
                                    // operator and value side by side, such as [T].[Qty]>=10.
                                    switch (ColumnEditType)
                                    {
                                        case ColumnEditTypeENUM.DateTimePicker:
                                            lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), lCriteria, lFieldValue);
                                            break;
                                        case ColumnEditTypeENUM.PeriodPicker:
                                            lSQLString = DateFieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), lCriteria, lFieldValue);
                                            break;
                                        default:
                                            lSQLString = FieldNameInSQLString(lSQLString, lPreviousAndOR, dataGridView1.Rows[currRow].Cells[1].Tag.ToString(), lCriteria + lFieldValue);
                                            break;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            break;
                        }
                        lPreviousAndOR = "";
                        if (dataGridView1.Rows[currRow].Cells[currCol + 2].Tag != null)
                        {
                            lPreviousAndOR = dataGridView1.Rows[currRow].Cells[currCol + 2].Tag.ToString().Trim();
                        }
                    }
                    // Rows after the first start on a new line and are joined with AND.
                    if (lSQLString != "")
                    {
                        if (lSQL_WHEREString != "")
                        {
                            lSQL_WHEREString = lSQL_WHEREString + " \r\n"; 
                        }
                        if (FieldLineIsComplex)
                        {
                            lSQLString = "(" + lSQLString + ")";
                        }
                        lSQL_WHEREString = lSQL_WHEREString + (lSQL_WHEREString == "" ? "" : " AND ") + lSQLString;
                    }
                }
            }
            return lSQL_WHEREString;
        }

        /// <summary>
        /// Builds a LIKE clause around the value with the given prefix and suffix. Quotes are
        /// doubled first. In T-SQL mode each %, _, [, ] and ^ is preceded by ╚, and ESCAPE N'╚' is
        /// added only when something was escaped, which is detected by a change in length. Example:
        /// "50%" with % on both sides gives LIKE N'%50╚%%' ESCAPE N'╚'. ConstructForDotNet mode
        /// inserts the value without escaping wildcards.
        /// </summary>
        private string TSQL_Like(string Prefix,string SourceSTR, string Sufix)
        {
            string lResult = SourceSTR.Replace("'", "''");
            // Length is taken after the quotes are doubled, so doubled quotes alone do not add the
            // ESCAPE clause.
            int lLength = lResult.Length;

            if ((!ConstructForDotNet))
            {
                lResult = lResult.Replace("%", "╚%");
                lResult = lResult.Replace("_", "╚_");
                lResult = lResult.Replace("[", "╚[");
                lResult = lResult.Replace("]", "╚]");
                lResult = lResult.Replace("^", "╚^");

                lResult = " LIKE N'" + Prefix + lResult + Sufix + "'" + (lLength == lResult.Length ? "" : " ESCAPE N'╚' ");
            }
            else
            {
                lResult = " LIKE '" + Prefix + lResult + Sufix + "'";
            }

            return lResult;
        }

        /// <summary>
        /// Quotes each comma-separated item that does not already start with a quote, drops empty
        /// items, and joins the rest with commas. Items are not trimmed. Example: "a,,b" gives
        /// N'a',N'b', and "a, b" gives N'a',N' b'. An empty input returns '', which keeps IN ()
        /// from being empty.
        /// </summary>
        private string SetApostropheBeteenCommas(string Source)
        {
            if (Source == "") { return "''"; }
            string lRet = "";

            foreach (string l in Source.Split(','))
            {
                string lItemEx = l;
                if (lItemEx.Length > 0)
                {
                    if (lItemEx.Substring(0, 1) != "'")
                    {
                        lItemEx = NApostrophe() + lItemEx + "'";
                    }
                    lRet = lRet + (lRet == "" ? "" : ",") + lItemEx;
                }
            }
            return lRet;
        }

        /// <summary>
        /// Coloring of the SQL box is done by the shared helper.
        /// </summary>
        private void ColoringSQL_String()
        {
            MyVELVETRO_Tools.ColoringSQL_String(SQLWhere);
        }

        /// <summary>
        /// Colors the XML tab in two passes: first everything between &lt; and &gt; in blue, then
        /// the element name right after &lt; or &lt;/ in brown, over the first pass. Matching runs
        /// on an upper-cased copy, and only the match positions are used. The selection is reset to
        /// black with zero length at the end, so later typing is not colored.
        /// </summary>
        private void ColoringXML_String()
        {
            string rex = "(?<=<)(.*?)(?=>)";
            Regex r = new Regex(rex);
            MatchCollection m = r.Matches((richTextBoxXML.Text.ToString()).ToUpper());

            foreach (Match mt in m)
            {
                int iStart = mt.Index;
                int iLength = mt.Length;
                richTextBoxXML.Select(iStart, iLength);

                richTextBoxXML.SelectionColor = Color.Blue;
                richTextBoxXML.SelectionStart = iStart + iLength;
            }

            rex = "(?<=<|</)(.*?)(?= |>)";
            r = new Regex(rex);
            m = r.Matches((richTextBoxXML.Text.ToString()).ToUpper());

            foreach (Match mt in m)
            {
                int iStart = mt.Index;
                int iLength = mt.Length;
                richTextBoxXML.Select(iStart, iLength);

                richTextBoxXML.SelectionColor = Color.Brown;
                richTextBoxXML.SelectionStart = iStart + iLength;
            }

            richTextBoxXML.SelectionColor = Color.Black;
            richTextBoxXML.SelectionLength = 0;
        }

        /// <summary>
        /// Appends one clause to prevString: the connector (none when it is "Start"), the field
        /// reference and the criterion text. The field reference is [table].[field], or [field]
        /// when _TableName is empty. It is wrapped in UPPER() when SetUPPER is true outside
        /// ConstructForDotNet mode, and in that mode a field-table match replaces it with [Field].
        /// A non-empty prevString marks the row as complex.
        /// </summary>
        private string FieldNameInSQLString(string prevString, string _AndOr, string _FieledName, string CurrentCriteria, bool SetUPPER = false)
        {
            if (prevString != "")
            {
                FieldLineIsComplex = true;
            }

            string tempstr = FieldNameByDescForDotNet(_FieledName);
            if (tempstr == "")
            {
                if (SetUPPER == true)
                {
                    return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + (ConstructForDotNet ? (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]" : "UPPER(" + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "])") + CurrentCriteria;
                }
                else
                {
                    return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]" + CurrentCriteria;
                }
            }
            else
            {
                return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "[" + tempstr + "]" + CurrentCriteria;
            }
        }

        /// <summary>
        /// In ConstructForDotNet mode, maps a field description to the Field column of its
        /// _FieldTable row. It returns empty when the mode is off or no row matches, and callers
        /// then use the description with the table prefix.
        /// </summary>
        private string FieldNameByDescForDotNet(string pDescription)
        {
            if (ConstructForDotNet)
            {
                if (_FieldTable != null)
                {
                    int lRow2Fill = MyGalmeBex.FindInDataTable(_FieldTable, "Description", pDescription, 0);
                    if (lRow2Fill != -1)
                    {
                        return _FieldTable.Rows[lRow2Fill]["Field"].ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Builds a date clause. The = operator becomes a range from the converted value up to the
        /// value converted with the extra arguments 1.0 and 0. The &lt;= operator becomes a
        /// less-than against that same upper bound, and = DateTime an exact match. Other operators
        /// compare with the converted value. All dates pass through
        /// ConvertStringDateTimeToUniversalFormat before quoting, and an empty value compares the
        /// field with an empty string.
        /// </summary>
        private string DateFieldNameInSQLString(string prevString, string _AndOr, string _FieledName, string CurrentCriteria, string CurrentValue)
        {
            if (prevString != "")
            {
                FieldLineIsComplex = true;
            }

            string tempstr = FieldNameByDescForDotNet(_FieledName);
            if (tempstr == "")
            {
                if (CurrentValue == "")
                {    // for checking is not empty
                    return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "(" + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]" + CurrentCriteria + "''";
                }
                else
                {
                    if (CurrentCriteria == "=")
                    {
                        return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "(" + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]>=" +
                               NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' AND " +
                               (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]< " +
                               NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue, 1.0, 0) + "')";
                    }
                    else
                    {
                        if (CurrentCriteria == "<=")
                        {
                            return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]<" +
                                   NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue, 1.0, 0) + "' ";
                        }
                        else
                        {
                            if (CurrentCriteria == "= DateTime")
                            {
                                return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "] = '" + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' ";
                            }
                            else
                            {
                                return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + (_TableName == "" ? "" : "[" + _TableName + "].") + "[" + _FieledName + "]" + CurrentCriteria + " '" + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' ";
                            }
                        }
                    }
                }
            }
            else
            {
                if (CurrentValue == "")
                {    // for checking is not empty
                    return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "([" + tempstr + "]" + CurrentCriteria + "''";
                }
                else
                {
                    if (CurrentCriteria == "=")
                    {
                        return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "([" + tempstr + "]>=" + NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' AND [" + tempstr + "]< " + NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue, 1.0, 0) + "')";
                    }
                    else
                    {
                        if (CurrentCriteria == "<=")
                        {
                            return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "([" + tempstr + "]<=" + NApostrophe() + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue, 1.0, 0) + "') ";
                        }
                        else
                        {
                            if (CurrentCriteria == "= DateTime")
                            {
                                return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "[" + tempstr + "] = '" + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' ";
                            }
                            else
                            {
                                return prevString + (_AndOr == "Start" ? "" : " " + _AndOr + " ") + "[" + tempstr + "]" + CurrentCriteria + " '" + MyVELVETRO_Tools.ConvertStringDateTimeToUniversalFormat(CurrentValue) + "' ";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tab 2 is the XML view: selecting it rebuilds the XML and shows the XML copy commands.
        /// Tabs 0 and 1, the fields and SQL tabs, show the SQL copy commands instead.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 2)
            {
                toolStripDropDownButtonCopy.Visible = true;
                copyToolStripMenuItem.Visible = true;
                ConstructFilterXML();
            }
            else
            {
                toolStripDropDownButtonCopy.Visible = false;
                copyToolStripMenuItem.Visible = false;
            }

            if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
            {
                toolStripButtonCopySQL.Visible = true;
                copySQLCommandToClipboardToolStripMenuItem.Visible = true;
            }
            else
            {
                toolStripButtonCopySQL.Visible = false;
                copySQLCommandToClipboardToolStripMenuItem.Visible = false;
            }
        }

        private void SQLWhere_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The toolbar button toggles itself (CheckOnClick) before this runs. The handler makes the
        /// SQL box editable in manual mode, stores the flag and shows the matching tab. Leaving
        /// manual mode does not rebuild the SQL until the next grid edit.
        /// </summary>
        private void toolStripEnableSQLUpdate_Click(object sender, EventArgs e)
        {
            SQLWhere.ReadOnly = !toolStripEnableSQLUpdate.Checked;
            SQLWhere.Enabled = true;
            _SQLManual = toolStripEnableSQLUpdate.Checked;
            if (!_SQLManual)
            {
                tabControl1.SelectedTab = tabPage1;
            }
            else
            {
                tabControl1.SelectedTab = tabPage2;
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            FilterByCellValues();
        }

        /// <summary>
        /// Replaces the filter with one built from the cells selected in the source grid. Selected
        /// cells become (column, row) pairs, sorted so each field is handled in one segment; the
        /// field's checkbox is ticked and criteria are added by type. Text values and most numbers
        /// join one comma list, while integers of NumericBoxWithoutCalculator fields become =
        /// criteria joined by OR. Dates give one = criterion per distinct day; empty dates,
        /// booleans and image or document fields add one criterion per kind.
        /// </summary>
        public void FilterByCellValues()
        {
            if (TableForCellFiltering != null)
            {
                TableForCellFiltering.Clear();
            }

            // EmptyFilter clears both grids and writes an empty XML before the new criteria are
            // added.
            EmptyFilter();
            bool NullField = false;
            bool NullImage = false;
            bool NullCheckedTrue = false;
            bool NullCheckedFalse = false;

            if (_dataGridView != null && ((DataGridView)_dataGridView.treeGridView1).GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                int selectedCellCount;
                selectedCellCount = ((DataGridView)_dataGridView.treeGridView1).GetCellCount(DataGridViewElementStates.Selected);
                DataRow myDataRow;
                for (int i = 0; i < selectedCellCount; i++)
                {
                    myDataRow = TableForCellFiltering.NewRow();

                    // row
                    if (_dataGridView.ExistsTreeColumn)
                    {
                        // In a tree grid the displayed row index differs from the data row, so
                        // GetTableIndex translates it; the result indexes _DataTable.
                        myDataRow["SelectedRow"] = _dataGridView.GetTableIndex(((DataGridView)_dataGridView.treeGridView1).SelectedCells[i].RowIndex);
                    }
                    else
                    {
                        myDataRow["SelectedRow"] = ((DataGridView)_dataGridView.treeGridView1).SelectedCells[i].RowIndex;
                    }

                    // column
                    myDataRow["SelectedCol"] = ((DataGridView)_dataGridView.treeGridView1).SelectedCells[i].ColumnIndex;

                    TableForCellFiltering.Rows.Add(myDataRow);
                }
                // Sorting by SelectedCol then SelectedRow groups each field's cells, which the
                // segment logic below relies on; ToTable replaces the scratch table with the
                // sorted copy.
                TableForCellFiltering.DefaultView.Sort = "SelectedCol,SelectedRow";
                TableForCellFiltering = TableForCellFiltering.DefaultView.ToTable();

                int lPreviousColIndex = -1;
                int Co = 0;
                // Translated labels for the fixed criteria, falling back to the keys.
                string lIsNULL = "";
                try
                {
                    lIsNULL = LocRM.GetString("Is null");
                }
                catch { }
                if (String.IsNullOrEmpty(lIsNULL)) { lIsNULL = "Is null"; }

                string lIsNotNULL = "";
                try
                {
                    lIsNotNULL = LocRM.GetString("Is not null");
                }
                catch { }
                if (String.IsNullOrEmpty(lIsNotNULL)) { lIsNotNULL = "Is not null"; }

                string lEQUAL = "";
                try
                {
                    lEQUAL = LocRM.GetString("Equal");
                }
                catch { }
                if (String.IsNullOrEmpty(lEQUAL)) { lEQUAL = "Equal"; }

                for (int index = 0; index < TableForCellFiltering.Rows.Count; index++)
                {
                    int co;
                    int ro;

                    co = (int)TableForCellFiltering.Rows[index]["SelectedCol"];
                    ro = (int)TableForCellFiltering.Rows[index]["SelectedRow"];
                    // Co starts at the row count, meaning not found; a match sets it to the grid
                    // row whose name Tag equals the data column's name.
                    Co = dataGridView1.Rows.Count;

                    for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    {
                        if (dataGridView1.Rows[i].Cells[1].Tag != null && dataGridView1.Rows[i].Cells[1].Tag.ToString() == _DataTable.Columns[co].ColumnName)
                        {
                            Co = i;
                            break;
                        }
                    }

                    if (Co >= dataGridView1.Rows.Count) { continue; }

                    if (lPreviousColIndex != co)  // switch to next column segment
                    {
                        // A new column resets the criteria position to 2 and the once-per-field
                        // flags, and ticks the field's checkbox.
                        lPreviousColIndex = co;
                        ColumnEditType = MyVELVETRO_Tools.GetColumnType(_DataTable, _FieldTable, _DataTable.Columns[co].ColumnName);
                        CurrCriteriaNumber = 2;
                        if (Co >= dataGridView1.Rows.Count) { break; }
                        dataGridView1.Rows[Co].Cells[0].Value = true;

                        NullField = false;
                        NullImage = false;
                        NullCheckedTrue = false;
                        NullCheckedFalse = false;
                    }

                    // Null and DBNull cells add nothing, so the empty-value branches below are
                    // reached only for values whose text is empty.
                    if (_DataTable.Rows[ro][co] != null && _DataTable.Rows[ro][co] != System.DBNull.Value)
                    {
                        switch (ColumnEditType)
                        {
                            case ColumnEditTypeENUM.TextBox:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.TextBoxButton:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.TextBoxButtonWithUpdate:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.ComboBox:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.ComboBoxWithTextBox:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.ComboButton:
                                CondtructGridCells(CurrCriteriaNumber, Co, lEQUAL, "Equal", _DataTable.Rows[ro][co].ToString(), "", true);
                                break;
                            case ColumnEditTypeENUM.NumericBox:
                                if (_DataTable.Rows[ro][co].ToString() == "")
                                {
                                    CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", "0", "", true);
                                }
                                else
                                {
                                    if (MyVELVETRO_Tools.IsColumnTypeFloat(_DataTable, _DataTable.Columns[co].ToString()))
                                    {
                                        // Float values are printed again with the invariant
                                        // culture, so the decimal separator is a point. Example:
                                        // 1,5 in a comma culture becomes 1.5.
                                        double val_temp = Convert.ToDouble(_DataTable.Rows[ro][co].ToString());
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", val_temp.ToString(System.Globalization.CultureInfo.InvariantCulture), "", true);
                                    }
                                    else
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", _DataTable.Rows[ro][co].ToString(), "", true);
                                    }
                                }
                                break;
                            case ColumnEditTypeENUM.NumericBoxWithoutCalculator:
                                if (_DataTable.Rows[ro][co].ToString() == "")
                                {
                                    CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", "0", "", true);
                                }
                                else
                                {

                                    if (MyVELVETRO_Tools.IsColumnTypeFloat(_DataTable, _DataTable.Columns[co].ToString()))
                                    {
                                        double val_temp = Convert.ToDouble(_DataTable.Rows[ro][co].ToString());
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", val_temp.ToString(System.Globalization.CultureInfo.InvariantCulture), "", true);
                                    }
                                    else
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", _DataTable.Rows[ro][co].ToString(), "", false);
                                    }
                                }
                                break;
                            case ColumnEditTypeENUM.DateTimePicker:
                                if (_DataTable.Rows[ro][co].ToString() == "")
                                {
                                    if (NullField == false)
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, lIsNULL, "Is null", "", "", false);
                                        NullField = true;
                                    }
                                }
                                else
                                {
                                    // Dates are cut to the day, and a day selected twice adds only
                                    // one criterion, checked through DateAlreadyExists on the Tag
                                    // text. The value cell shows DateFormat and keeps the full
                                    // ToString() text in Tag.
                                    DateTime rrr = Convert.ToDateTime(_DataTable.Rows[ro][co].ToString());
                                    rrr = rrr.Date; 
                                    if (DateAlreadyExists(Co, rrr.ToString()) == false)
                                    { 
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", rrr.ToString(DateFormat), rrr.ToString(), false);
                                    }
                                }
                                break;
                            case ColumnEditTypeENUM.PeriodPicker:
                                if (_DataTable.Rows[ro][co].ToString() == "")
                                {
                                    if (NullField == false)
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, lIsNULL, "Is null", "", "", false);
                                        NullField = true;
                                    }
                                }
                                break;
                            case ColumnEditTypeENUM.CheckBox:
                                // Booleans are compared as text with True and False. True adds <>
                                // 0 and false adds = 0, each at most once per field.
                                if (_DataTable.Rows[ro][co].ToString() == true.ToString())
                                {
                                    if (NullCheckedTrue == false)
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, "<>", "<>", "0", "", false);
                                        NullCheckedTrue = true;
                                    }
                                }
                                if (_DataTable.Rows[ro][co].ToString() == false.ToString())
                                {
                                    if (NullCheckedFalse == false)
                                    {
                                        CondtructGridCells(CurrCriteriaNumber, Co, "=", "=", "0", "", false);
                                        NullCheckedFalse = true;
                                    }
                                }
                                break;
                            case ColumnEditTypeENUM.ImagePicker:
                                if (NullImage == false)
                                {
                                    CondtructGridCells(CurrCriteriaNumber, Co, lIsNotNULL, "Is not null", "", "", false);
                                    NullImage = true;
                                }
                                break;
                            case ColumnEditTypeENUM.DocumentPicker:
                                if (NullImage == false)
                                {
                                    CondtructGridCells(CurrCriteriaNumber, Co, lIsNotNULL, "Is not null", "", "", false);
                                    NullImage = true;
                                }
                                break;
                        }
                    }
                }
                dataGridView1.Refresh();
                // Leaves the current cell on the criteria column of the last field handled.
                if (Co < dataGridView1.RowCount)
                {
                    dataGridView1.CurrentCell = dataGridView1[2, Co];
                }
            }
            CreateFilterSQL();
        }

        /// <summary>
        /// Writes one criterion from FilterByCellValues into row CurrCriteriaRow of dataGridView1.
        /// In list mode it keeps a single list criterion at CurrCriteriaNumber and appends each new
        /// value to the cell after it, once only. Otherwise it writes a new triplet, adding columns
        /// when needed and setting the previous connector to OR, then advances by 3. The parameter
        /// CurrCriteriaNumber hides the field of that name, hence this.CurrCriteriaNumber at the
        /// end.
        /// </summary>
        private void CondtructGridCells(int CurrCriteriaNumber, int CurrCriteriaRow,    string CriteriaStr, string CriteriaTag, string ValueForSet, string TagForSet = "", bool ConstructByCriteria_Matches = false)
        {
            if (ConstructByCriteria_Matches)
            {
                // if value is empty
                if (dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value == null || (dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value).ToString() == "")
                {
                    string lMatches = "Matches any comma separated character value in a list";
                    string lMatchesTranslated = "";

                    try
                    {
                        lMatchesTranslated = LocRM.GetString(lMatches);
                    }
                    catch { }
                    if (lMatchesTranslated == "") { lMatchesTranslated = lMatches; }
                    if (lMatchesTranslated == null) { lMatchesTranslated = lMatches; }

                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber].Value = lMatchesTranslated;
                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber].Tag = lMatches;
                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value = ValueForSet;
                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Tag = TagForSet;
                }
                else
                {
                    // Both sides are wrapped in commas so that only whole items match. Example:
                    // the list "ab,c" becomes ",ab,c,", the search for "b" looks for ",b,", finds
                    // nothing, and "b" is appended.
                    if (ValueAlreadyExists(ValueForSet, "," + dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value + ",") == false)
                    {
                        dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value = dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value + "," + ValueForSet;
                        dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Tag = dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value;
                    }
                }
            }
            else
            {
                if (CurrCriteriaNumber >= dataGridView1.ColumnCount)
                {
                    AddFilterColumns(dataGridView1);
                }
                if (CurrCriteriaNumber > 2)
                {
                    // Example: the second date of a field arrives with CurrCriteriaNumber 5, so
                    // column 4 gets OR, column 5 the criterion and column 6 the value.
                    string lOR = LocRM.GetString("OR");
                    if (lOR == null) { lOR = "OR"; }

                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber - 1].Value = lOR;
                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber - 1].Tag = "OR";
                }

                dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber].Value = CriteriaStr;
                dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber].Tag = CriteriaTag;
                dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Value = ValueForSet;
                if (TagForSet != "")
                {
                    dataGridView1.Rows[CurrCriteriaRow].Cells[CurrCriteriaNumber + 1].Tag = TagForSet;
                }

                this.CurrCriteriaNumber = CurrCriteriaNumber + 3;
            }
        }

        /// <summary>
        /// Scans value columns 3, 6, 9 and so on in the row for a Tag equal to the given text. It
        /// stops at the first empty Tag, because later triplets are unused.
        /// </summary>
        private bool DateAlreadyExists(int CurrCriteriaRow, string ValueForSet)
        {
            for (int index = 3; index < dataGridView1.ColumnCount; index = index + 3)
            {
                if (dataGridView1.Rows[CurrCriteriaRow].Cells[index].Tag == null) { return false; }

                if (dataGridView1.Rows[CurrCriteriaRow].Cells[index].Tag.ToString() == ValueForSet)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plain substring test for ",value," in the comma-wrapped list.
        /// </summary>
        private bool ValueAlreadyExists(string FinfWhat, string FinfWhare)
        {
            int intIndex = (FinfWhare.IndexOf("," + FinfWhat + ","));
            if (intIndex == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Counts the records the current filter selects and shows the number; the WHERE text is
        /// rebuilt first. For SqlCe the table's view definition is inlined as a derived table and
        /// the count is read through GetValue. For SqlClient a COUNT(*) query runs against the
        /// table. SqlException details are listed per error, and other exceptions are not caught
        /// here.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            System.Data.DataTable lDT4CheckSQL = new DataTable();
            try
            {
                CreateFilterSQL();

                if (IsDBCe)
                {
                    string lViewWithFields = MyGalmeBex.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + _TableName + "'", _CeConnection);
                    // Line breaks in the stored view text are replaced with spaces before the text
                    // is inlined.
                    string lFROM = " (" + lViewWithFields.Replace("\r\n", " ") + ") AS " + _TableName;
                    string lRecCount = MyGalmeBex.GetValue("COUNT(*)", lFROM, _SQL_WHERESring, _CeConnection);
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("Record count is:", MyDORVOTRO_Interface, "VELVETRO") + " " + (lRecCount == "" ? "0" : lRecCount), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (IsDB)
                    {
                        _DataAdapter = new System.Data.SqlClient.SqlDataAdapter("SELECT COUNT(*) AS RecCount FROM " + _TableName + (_SQL_WHERESring == "" ? "" : " WHERE ") + _SQL_WHERESring, _Connection);
                        _DataAdapter.Fill(lDT4CheckSQL);
                        string lStrRec = "0";
                        if (lDT4CheckSQL.Rows.Count > 0)
                        {
                            lStrRec = lDT4CheckSQL.Rows[0][0].ToString();
                        }
                        lDT4CheckSQL = null;
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("Record count is:", MyDORVOTRO_Interface, "VELVETRO") + lStrRec, "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else return;
                }
            }
            catch (System.Data.SqlClient.SqlException k)
            {
                String str;
                str = "";
                for (int i = 0; i < k.Errors.Count; i++)
                {
                    str += "Index #" + i + "\r\n" +
                        "Message: " + k.Errors[i].Message + "\r\n" +
                        "LineNumber: " + k.Errors[i].LineNumber + "\r\n" +
                        "Source: " + k.Errors[i].Source + "\r\n" +
                        "Procedure: " + k.Errors[i].Procedure + "\r\n";
                }
                System.Windows.Forms.MessageBox.Show(str);
            }
        }

        /// <summary>
        /// Asks for confirmation when the dirty tracker reports changes, and No cancels the close.
        /// Form options are saved only while the interface's database connection is not closed, and
        /// then the dirty flag is cleared.
        /// </summary>
        private void FormFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DirtyTracker.IsDirty)
            {
                var result = MessageBox.Show(MyVELVETRO_Tools.TranslateString("Are you sure?", LocRM), MyVELVETRO_Tools.TranslateString("All changes will be lost.", LocRM), MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return; // don't close
                }
            }

            if (MyDORVOTRO_Interface.InterfaceDBConnection.State != ConnectionState.Closed)
            {
                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            }
            DirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Creates the dirty tracker here, after the constructor has filled the grids, applies
        /// stored form options, and sets FormAlreadyActivated so the additional-filter handlers
        /// start reacting.
        /// </summary>
        private void FormFilter_Load(object sender, EventArgs e)
        {
            DirtyTracker = new ClassFormDirtyTracker(this, "");
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            FormAlreadyActivated = true;
        }

        /// <summary>
        /// Unticks every field in both grids and grays the rows while keeping their criteria, then
        /// empties the SQL text and rebuilds the XML.
        /// </summary>
        private void toolStripButtonClearCheckedRecords_Click(object sender, EventArgs e)
        {
            for (int currRow = 0; currRow < dataGridView1.RowCount; currRow++)
            {
                dataGridView1.Rows[currRow].Cells[0].Value = null;
                DisableEnableRow(currRow, dataGridView1);
            }

            for (int currRow = 0; currRow < dataGridView2.RowCount; currRow++)
            {
                dataGridView2.Rows[currRow].Cells[0].Value = null;
                DisableEnableRow(currRow, dataGridView2);
            }

            _SQL_WHERESring = "";
            SQLWhere.Text = _SQL_WHERESring;
            ConstructFilterXML();
        }

        private void toolStripButtonClearilter_Click(object sender, EventArgs e)
        {
            EmptyFilter();
        }

        /// <summary>
        /// Clears the checkboxes and all criteria values in both grids, empties the SQL text and
        /// rewrites the XML; the column structure and the Tags stay as they are.
        /// </summary>
        public void EmptyFilter()
        {
            for (int currRow = 0; currRow < dataGridView1.RowCount; currRow++)
            {
                dataGridView1.Rows[currRow].Cells[0].Value = null;
                for (int j = 2; j < dataGridView1.ColumnCount; j++)
                {
                    dataGridView1.Rows[currRow].Cells[j].Value = null;
                }
            }
            for (int currRow = 0; currRow < dataGridView2.RowCount; currRow++)
            {
                dataGridView2.Rows[currRow].Cells[0].Value = null;
                for (int j = 2; j < dataGridView2.ColumnCount; j++)
                {
                    dataGridView2.Rows[currRow].Cells[j].Value = null;
                }
            }
            _SQL_WHERESring = "";
            SQLWhere.Text = _SQL_WHERESring;
            ConstructFilterXML();
        }

        /// <summary>
        /// Loads a filter from an .OAFilter file the user chooses, remembers the file for this
        /// table, and applies it. Rows are unhidden first so XML_To_Grid sees all fields, then
        /// hidden again when only used fields are to be shown. The SQL shown is the text saved in
        /// the file; it is not rebuilt here.
        /// </summary>
        private void openGridStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string lXMLFilterFile = GetExportFile();

            openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(lXMLFilterFile);
            openFileDialog1.Title = "Open Dorvotro Accounting filter";
            openFileDialog1.FileName = System.IO.Path.GetFileName(lXMLFilterFile);
            openFileDialog1.Filter = "Filter|*.OAFilter";
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                _FilterXML = System.IO.File.ReadAllText(openFileDialog1.FileName);
            }
            else { return; }

            MyVELVETRO_Tools.SetSetting("CurrentExportImport", _TableName + "/FilterFile", openFileDialog1.FileName, MyDORVOTRO_Interface);
            UnHideRowsByFiler();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            ColoringSQL_String();
            ColoringXML_String();
            if (toolStripButton4.Checked) 
            {
                HideRowsByFiler();
            }
        }

        /// <summary>
        /// Returns the last filter file used for this table, stored under the table's FilterFile
        /// setting with the table name as the default. A bare name without a directory is placed in
        /// DataExport under the application folder, which is created if needed, or in the current
        /// directory if creation fails. Example: the default "Invoices" becomes the startup path
        /// plus \DataExport\Invoices.
        /// </summary>
        private string GetExportFile()
        {
            string val = MyVELVETRO_Tools.GetSetting("CurrentExportImport", _TableName + "/FilterFile", _TableName, MyDORVOTRO_Interface, true);
            string lDirectory = System.IO.Path.GetDirectoryName(val);
            if (lDirectory == "")
            {
                lDirectory = Application.StartupPath + "\\DataExport";
                if (!System.IO.Directory.Exists(lDirectory))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(lDirectory);
                    }
                    catch
                    {
                        lDirectory = System.IO.Directory.GetCurrentDirectory();
                    }
                }
                val = lDirectory + "\\" + val;
            }
            return val;
        }

        /// <summary>
        /// Writes the freshly built XML to the chosen file, creating or overwriting it, and
        /// remembers the path.
        /// </summary>
        private void saveGridStyleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string lXMLFilterFile = GetExportFile();

            saveFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(lXMLFilterFile);
            saveFileDialog1.Title = "Save Dorvotro Accounting filter";
            saveFileDialog1.FileName = System.IO.Path.GetFileName(lXMLFilterFile);
            saveFileDialog1.Filter = "Filter|*.OAFilter";
            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                MyVELVETRO_Tools.SetSetting("CurrentExportImport", _TableName + "/FilterFile", saveFileDialog1.FileName, MyDORVOTRO_Interface);
                using(System.IO.StreamWriter Writer = new System.IO.StreamWriter(saveFileDialog1.FileName))
                {
                    ConstructFilterXML();
                    Writer.Write(_FilterXML);
                }
            }
        }

        /// <summary>
        /// Opens the style dialog in load mode and applies the returned XML the same way as loading
        /// from a file. StyleHasBeenChenged is copied back even when the dialog is cancelled.
        /// </summary>
        private void loadFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsDBCe && !IsDB) { return; }

            FormLoadSaveStyle lOpenStyle;
            if (IsDBCe)
            {
                lOpenStyle = new FormLoadSaveStyle(false, StyleTypeENUM.Filter, _StyleName, _FilterXML, _CeConnection, MyDORVOTRO_Interface);
            }
            else
            {
                if (IsDB)
                {
                    lOpenStyle = new FormLoadSaveStyle(false, StyleTypeENUM.Filter, _StyleName, _FilterXML, _Connection, MyDORVOTRO_Interface);
                }
                else { return; }
            }
            if (lOpenStyle.ShowDialog() == DialogResult.OK)
            {
                _FilterXML = lOpenStyle.StyleForLoad;
                UnHideRowsByFiler();
                XML_To_Grid();
                if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
                ColoringSQL_String();
                ColoringXML_String();
                if (toolStripButton4.Checked) 
                {
                    HideRowsByFiler();
                }
            }
            StyleHasBeenChenged = lOpenStyle.StyleHasBeenChenged;
        }

        /// <summary>
        /// Builds the XML and hands it to the style dialog in save mode.
        /// </summary>
        private void updateDatabaseStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsDBCe && !IsDB) { return; }

            ConstructFilterXML();

            FormLoadSaveStyle lOpenStyle;
            if (IsDBCe)
            {
                lOpenStyle = new FormLoadSaveStyle(true, StyleTypeENUM.Filter, _StyleName, _FilterXML, _CeConnection, MyDORVOTRO_Interface);
            }
            else
            {
                if (IsDB)
                {
                    lOpenStyle = new FormLoadSaveStyle(true, StyleTypeENUM.Filter, _StyleName, _FilterXML, _Connection, MyDORVOTRO_Interface);
                }
                else { return; }
            }
            lOpenStyle.ShowDialog();
            StyleHasBeenChenged = lOpenStyle.StyleHasBeenChenged;
        }

        /// <summary>
        /// A click on the grid clears the quick search.
        /// </summary>
        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            ouQuickSearch1.ClearQuickSearch();
        }

        private void dataGridView1_Resize(object sender, EventArgs e)
        {
            ouQuickSearch1.ParentResize(dataGridView1);
        }

        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the XML as one line with double quotes doubled, for pasting inside a
        /// double-quoted literal that uses "" as its escape.
        /// </summary>
        private void forMacroCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (richTextBoxXML.Text != "")
            {
                Clipboard.SetText(richTextBoxXML.Text.Replace("\"", "\"\"").Replace("\n",""));
            }
        }

        /// <summary>
        /// Same as above, except that quotes are escaped with a backslash as in a C# string
        /// literal.
        /// </summary>
        private void forCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (richTextBoxXML.Text != "")
            {
                Clipboard.SetText(richTextBoxXML.Text.Replace("\"", "\\\"").Replace("\n", ""));
            }
        }

        /// <summary>
        /// Creates and lays out the controls: menu and toolbar at the top, the tab control with the
        /// two field grids in a split container, the SQL and XML text boxes, the OK and Close
        /// buttons, and the hidden floating combo box and date picker. It also wires every event
        /// handler; the additional-filter toolbar button is bound to toolStripButton1_Click_2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFilter));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ouQuickSearch1 = new OUQuickSearch();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SQLWhere = new System.Windows.Forms.RichTextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.richTextBoxXML = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonClearilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClearCheckedRecords = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripEnableSQLUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonCopy = new System.Windows.Forms.ToolStripDropDownButton();
            this.forMacroCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonCopySQL = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxAddFilter = new System.Windows.Forms.ToolStripComboBox();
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
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFilterBySelectedCellsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSQLCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manuallyConstructSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyXMLToClipboardForCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySQLCommandToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBeforeImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.oucDateTimePicker1 = new OUCDateTimePicker();
            this.comboBox1 = new OUCComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(505, 325);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonFilter
            // 
            this.buttonFilter.AccessibleDescription = "";
            this.buttonFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFilter.Location = new System.Drawing.Point(424, 325);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(75, 25);
            this.buttonFilter.TabIndex = 2;
            this.buttonFilter.Text = "&OK";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(339, 257);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            this.dataGridView1.Resize += new System.EventHandler(this.dataGridView1_Resize);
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
            this.tabControl1.Location = new System.Drawing.Point(0, 52);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(586, 289);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer1);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(578, 263);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Fields";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.ouQuickSearch1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView2);
            this.splitContainer1.Size = new System.Drawing.Size(572, 257);
            this.splitContainer1.SplitterDistance = 339;
            this.splitContainer1.TabIndex = 32;
            // 
            // ouQuickSearch1
            // 
            this.ouQuickSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ouQuickSearch1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ouQuickSearch1.Location = new System.Drawing.Point(3, 237);
            this.ouQuickSearch1.Name = "ouQuickSearch1";
            this.ouQuickSearch1.Size = new System.Drawing.Size(154, 20);
            this.ouQuickSearch1.TabIndex = 31;
            this.ouQuickSearch1.Visible = false;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Location = new System.Drawing.Point(0, 0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(229, 257);
            this.dataGridView2.TabIndex = 1;
            this.dataGridView2.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView2_CellBeginEdit);
            this.dataGridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellClick);
            this.dataGridView2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView2_EditingControlShowing);
            this.dataGridView2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView2_Scroll);
            this.dataGridView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView2_KeyDown);
            this.dataGridView2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView2_KeyPress);
            this.dataGridView2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView2_MouseClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.SQLWhere);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(578, 263);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "SQL";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // SQLWhere
            // 
            this.SQLWhere.BackColor = System.Drawing.SystemColors.Control;
            this.SQLWhere.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SQLWhere.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SQLWhere.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SQLWhere.Location = new System.Drawing.Point(3, 3);
            this.SQLWhere.Name = "SQLWhere";
            this.SQLWhere.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.SQLWhere.Size = new System.Drawing.Size(572, 257);
            this.SQLWhere.TabIndex = 17;
            this.SQLWhere.Text = "";
            this.SQLWhere.TextChanged += new System.EventHandler(this.SQLWhere_TextChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.richTextBoxXML);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(578, 263);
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
            this.richTextBoxXML.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxXML.Size = new System.Drawing.Size(572, 257);
            this.richTextBoxXML.TabIndex = 18;
            this.richTextBoxXML.Text = "";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClearilter,
            this.toolStripButton3,
            this.toolStripButtonClearCheckedRecords,
            this.toolStripButton4,
            this.toolStripButton2,
            this.toolStripEnableSQLUpdate,
            this.toolStripDropDownButtonCopy,
            this.toolStripButtonCopySQL,
            this.toolStripSeparator3,
            this.toolStripButton1,
            this.toolStripComboBoxAddFilter});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(586, 25);
            this.toolStrip1.TabIndex = 29;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonClearilter
            // 
            this.toolStripButtonClearilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearilter.Image = global::VELVETRO.Properties.Resources.FilterRemove;
            this.toolStripButtonClearilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearilter.Name = "toolStripButtonClearilter";
            this.toolStripButtonClearilter.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClearilter.Text = "Clear filter";
            this.toolStripButtonClearilter.Click += new System.EventHandler(this.toolStripButtonClearilter_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::VELVETRO.Properties.Resources.TableFieldsFilter;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "Set filter by selected cells";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButtonClearCheckedRecords
            // 
            this.toolStripButtonClearCheckedRecords.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearCheckedRecords.Image = global::VELVETRO.Properties.Resources.ClearMarked;
            this.toolStripButtonClearCheckedRecords.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearCheckedRecords.Name = "toolStripButtonClearCheckedRecords";
            this.toolStripButtonClearCheckedRecords.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClearCheckedRecords.Text = "Uncheck records";
            this.toolStripButtonClearCheckedRecords.Click += new System.EventHandler(this.toolStripButtonClearCheckedRecords_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.CheckOnClick = true;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::VELVETRO.Properties.Resources.TableFieldsFilteHide;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "Show only the fields used in the filter";
            this.toolStripButton4.ToolTipText = "Show only the fields used in the filter";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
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
            this.forMacroCodeToolStripMenuItem,
            this.forCToolStripMenuItem});
            this.toolStripDropDownButtonCopy.Image = global::VELVETRO.Properties.Resources.Copy;
            this.toolStripDropDownButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonCopy.Name = "toolStripDropDownButtonCopy";
            this.toolStripDropDownButtonCopy.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButtonCopy.Text = "Copy";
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
            // forCToolStripMenuItem
            // 
            this.forCToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.VisualStudio13;
            this.forCToolStripMenuItem.Name = "forCToolStripMenuItem";
            this.forCToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.forCToolStripMenuItem.Tag = "Copy XML to clipboard for C#";
            this.forCToolStripMenuItem.Text = "Copy XML to clipboard for C#";
            this.forCToolStripMenuItem.Click += new System.EventHandler(this.forCToolStripMenuItem_Click);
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Checked = true;
            this.toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(101, 22);
            this.toolStripButton1.Text = "Additional filter";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click_2);
            // 
            // toolStripComboBoxAddFilter
            // 
            this.toolStripComboBoxAddFilter.DropDownHeight = 50;
            this.toolStripComboBoxAddFilter.DropDownWidth = 50;
            this.toolStripComboBoxAddFilter.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripComboBoxAddFilter.IntegralHeight = false;
            this.toolStripComboBoxAddFilter.MaxDropDownItems = 3;
            this.toolStripComboBoxAddFilter.Name = "toolStripComboBoxAddFilter";
            this.toolStripComboBoxAddFilter.Size = new System.Drawing.Size(75, 25);
            this.toolStripComboBoxAddFilter.ToolTipText = " Additional filter";
            this.toolStripComboBoxAddFilter.TextChanged += new System.EventHandler(this.toolStripComboBoxAddFilter_TextChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(586, 24);
            this.menuStrip1.TabIndex = 28;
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
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearFilterToolStripMenuItem,
            this.setFilterBySelectedCellsToolStripMenuItem,
            this.uncheckRecordsToolStripMenuItem,
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem,
            this.checkSQLCommandToolStripMenuItem,
            this.manuallyConstructSQLToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.copySQLCommandToClipboardToolStripMenuItem,
            this.textBeforeImageToolStripMenuItem,
            this.toolStripComboBox1});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // clearFilterToolStripMenuItem
            // 
            this.clearFilterToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.FilterRemove;
            this.clearFilterToolStripMenuItem.Name = "clearFilterToolStripMenuItem";
            this.clearFilterToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.clearFilterToolStripMenuItem.Text = "Clear filter";
            this.clearFilterToolStripMenuItem.Click += new System.EventHandler(this.clearFilterToolStripMenuItem_Click);
            // 
            // setFilterBySelectedCellsToolStripMenuItem
            // 
            this.setFilterBySelectedCellsToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.TableFieldsFilter;
            this.setFilterBySelectedCellsToolStripMenuItem.Name = "setFilterBySelectedCellsToolStripMenuItem";
            this.setFilterBySelectedCellsToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.setFilterBySelectedCellsToolStripMenuItem.Text = "Set filter by selected cells";
            this.setFilterBySelectedCellsToolStripMenuItem.Click += new System.EventHandler(this.setFilterBySelectedCellsToolStripMenuItem_Click);
            // 
            // uncheckRecordsToolStripMenuItem
            // 
            this.uncheckRecordsToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.ClearMarked1;
            this.uncheckRecordsToolStripMenuItem.Name = "uncheckRecordsToolStripMenuItem";
            this.uncheckRecordsToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uncheckRecordsToolStripMenuItem.Text = "Uncheck records";
            this.uncheckRecordsToolStripMenuItem.Click += new System.EventHandler(this.uncheckRecordsToolStripMenuItem_Click);
            // 
            // showOnlyTheFieldsUsedInTheFilterToolStripMenuItem
            // 
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.TableFieldsFilteHide;
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Name = "showOnlyTheFieldsUsedInTheFilterToolStripMenuItem";
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Text = "Show only the fields used in the filter";
            this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Click += new System.EventHandler(this.showOnlyTheFieldsUsedInTheFilterToolStripMenuItem_Click);
            // 
            // checkSQLCommandToolStripMenuItem
            // 
            this.checkSQLCommandToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.CheckSQL;
            this.checkSQLCommandToolStripMenuItem.Name = "checkSQLCommandToolStripMenuItem";
            this.checkSQLCommandToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.checkSQLCommandToolStripMenuItem.Text = "Check SQL command";
            this.checkSQLCommandToolStripMenuItem.Click += new System.EventHandler(this.checkSQLCommandToolStripMenuItem_Click);
            // 
            // manuallyConstructSQLToolStripMenuItem
            // 
            this.manuallyConstructSQLToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.SQLWrite;
            this.manuallyConstructSQLToolStripMenuItem.Name = "manuallyConstructSQLToolStripMenuItem";
            this.manuallyConstructSQLToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.manuallyConstructSQLToolStripMenuItem.Text = "Manually construct SQL.";
            this.manuallyConstructSQLToolStripMenuItem.Click += new System.EventHandler(this.manuallyConstructSQLToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem,
            this.copyXMLToClipboardForCToolStripMenuItem});
            this.copyToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            // 
            // copyXMLToClipboardForMacroCodeToolStripMenuItem
            // 
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.OA_Macro;
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem.Name = "copyXMLToClipboardForMacroCodeToolStripMenuItem";
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem.Text = "Copy XML to clipboard for macro code";
            this.copyXMLToClipboardForMacroCodeToolStripMenuItem.Click += new System.EventHandler(this.copyXMLToClipboardForMacroCodeToolStripMenuItem_Click);
            // 
            // copyXMLToClipboardForCToolStripMenuItem
            // 
            this.copyXMLToClipboardForCToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.VisualStudio13;
            this.copyXMLToClipboardForCToolStripMenuItem.Name = "copyXMLToClipboardForCToolStripMenuItem";
            this.copyXMLToClipboardForCToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.copyXMLToClipboardForCToolStripMenuItem.Text = "Copy XML to clipboard for C#";
            this.copyXMLToClipboardForCToolStripMenuItem.Click += new System.EventHandler(this.copyXMLToClipboardForCToolStripMenuItem_Click);
            // 
            // copySQLCommandToClipboardToolStripMenuItem
            // 
            this.copySQLCommandToClipboardToolStripMenuItem.Image = global::VELVETRO.Properties.Resources.SQLCopy;
            this.copySQLCommandToClipboardToolStripMenuItem.Name = "copySQLCommandToClipboardToolStripMenuItem";
            this.copySQLCommandToClipboardToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.copySQLCommandToClipboardToolStripMenuItem.Text = "Copy SQL command to clipboard";
            this.copySQLCommandToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copySQLCommandToClipboardToolStripMenuItem_Click);
            // 
            // textBeforeImageToolStripMenuItem
            // 
            this.textBeforeImageToolStripMenuItem.Checked = true;
            this.textBeforeImageToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.textBeforeImageToolStripMenuItem.Name = "textBeforeImageToolStripMenuItem";
            this.textBeforeImageToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.textBeforeImageToolStripMenuItem.Text = "Additional filter";
            this.textBeforeImageToolStripMenuItem.Click += new System.EventHandler(this.textBeforeImageToolStripMenuItem_Click);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBox1.TextChanged += new System.EventHandler(this.toolStripComboBox1_TextChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // oucDateTimePicker1
            // 
            this.oucDateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.oucDateTimePicker1.BackColor = System.Drawing.Color.White;
            this.oucDateTimePicker1.DateTimePickerChanged = null;
            this.oucDateTimePicker1.Location = new System.Drawing.Point(350, 323);
            this.oucDateTimePicker1.Name = "oucDateTimePicker1";
            this.oucDateTimePicker1.Size = new System.Drawing.Size(28, 24);
            this.oucDateTimePicker1.TabIndex = 17;
            this.oucDateTimePicker1.Visible = false;
            this.oucDateTimePicker1.OUCDateTimePickerChanged += new OUCDateTimePickerEventHandler(this.oucDateTimePicker1_OUCDateTimePickerChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.Location = new System.Drawing.Point(384, 323);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(26, 22);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Visible = false;
            this.comboBox1.OUCComboBoxChanged += new OUCComboBoxEventHandler(this.comboBox1_OUCComboBoxChanged);
            // 
            // FormFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 353);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.oucDateTimePicker1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(602, 391);
            this.Name = "FormFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFilter_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFilter_FormClosed);
            this.Load += new System.EventHandler(this.FormFilter_Load);
            this.Resize += new System.EventHandler(this.FormFilter_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Copies the SQL text as one line with double quotes doubled.
        /// </summary>
        private void toolStripButtonCopySQL_Click(object sender, EventArgs e)
        {
            if (SQLWhere.Text != "")
            {
                Clipboard.SetText(SQLWhere.Text.Replace("\"", "\"\"").Replace("\n", ""));
            }
        }

        /// <summary>
        /// Hides the floating editors on resize, since their position was computed from a cell
        /// rectangle that no longer applies.
        /// </summary>
        private void FormFilter_Resize(object sender, EventArgs e)
        {
            CloseAllVELVETRO();
        }

        /// <summary>
        /// Copies the formatted XML from the XML tab unchanged.
        /// </summary>
        private void loadToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (richTextBoxXML.Text != "")
            {
                Clipboard.SetText(richTextBoxXML.Text);
            }
        }

        /// <summary>
        /// Unlike loading from a file, this empties the grids first and rebuilds the SQL from the
        /// loaded criteria afterwards. Clipboard text that is not XML becomes the manual SQL.
        /// </summary>
        private void loadFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EmptyFilter();
            _FilterXML = Clipboard.GetText(TextDataFormat.UnicodeText);
            UnHideRowsByFiler();
            XML_To_Grid();
            if (_SQLManual == true) { tabControl1.SelectedTab = tabPage2; }
            CreateFilterSQL();
            ColoringSQL_String();
            ColoringXML_String();
            if (toolStripButton4.Checked) 
            {
                HideRowsByFiler();
            }
        }

        /// <summary>
        /// Applies the mode selected in the toolbar combo (0 none, 1 OR, 2 AND) once the form is
        /// loaded, then aligns the second grid's scroll position with the first.
        /// </summary>
        private void toolStripComboBoxAddFilter_TextChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) { return; }
            AdditionalFilter(toolStripComboBoxAddFilter.SelectedIndex);
            dataGridView2.FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex;
        }

        /// <summary>
        /// Sets the join mode between the main and additional filter. On first use it fills the
        /// toolbar combo and its menu copy with blank, OR and AND, so indexes 0, 1 and 2 match the
        /// modes. Mode 0 collapses the right panel and sets the join Tag to empty; modes 1 and 2
        /// show the panel and set the Tag to OR or AND, which CreateFilterSQL and
        /// ConstructFilterXML read. Other indexes, such as -1, leave the mode unchanged. The SQL is
        /// rebuilt once the form is loaded.
        /// </summary>
        private void AdditionalFilter(int No_Or_And)
        {
            if (toolStripComboBoxAddFilter.Items.Count == 0)
            {
                CriteriaSet = new string[3] { " ", "OR", "AND" };
                string[] CriteriaSetTranslated = new string[CriteriaSet.Length];
                toolStripComboBoxAddFilter.Items.Clear();
                toolStripComboBox1.Items.Clear();
                for (int i = 0; i < CriteriaSet.Length; i++)
                {
                    string lCriteria = "";
                    try
                    {
                        lCriteria = LocRM.GetString(CriteriaSet[i]);
                    }
                    catch { }
                    if (String.IsNullOrEmpty(lCriteria)) { lCriteria = CriteriaSet[i]; }
                    CriteriaSetTranslated[i] = lCriteria.Trim();
                    toolStripComboBoxAddFilter.Items.Add(new ComboItem(lCriteria, CriteriaSet[i]));
                    toolStripComboBox1.Items.Add(new ComboItem(lCriteria, CriteriaSet[i]));
                }
            }

            switch (No_Or_And)
            {
                case 0:
                    splitContainer1.Panel2Collapsed = true;
                    splitContainer1.Panel2.Hide();
                    dataGridView1.Width = splitContainer1.Panel1.Width;
                    toolStripButton1.Checked = false;
                    toolStripComboBoxAddFilter.Tag = "";
                    textBeforeImageToolStripMenuItem.Checked = false;
                    toolStripComboBox1.Text = toolStripComboBoxAddFilter.Text;
                    break;
                case 1:
                    splitContainer1.Panel2Collapsed = false;
                    splitContainer1.Panel2.Show();
                    dataGridView1.Width = splitContainer1.Panel1.Width + SystemInformation.VerticalScrollBarWidth;
                    toolStripButton1.Checked = true;
                    toolStripComboBoxAddFilter.Tag = "OR";
                    textBeforeImageToolStripMenuItem.Checked = true;
                    toolStripComboBox1.Text = toolStripComboBoxAddFilter.Text;
                    break;
                case 2:
                    splitContainer1.Panel2Collapsed = false;
                    splitContainer1.Panel2.Show();
                    dataGridView1.Width = splitContainer1.Panel1.Width + SystemInformation.VerticalScrollBarWidth;
                    toolStripButton1.Checked = true;
                    toolStripComboBoxAddFilter.Tag = "AND";
                    textBeforeImageToolStripMenuItem.Checked = true;
                    toolStripComboBox1.Text = toolStripComboBoxAddFilter.Text;
                    break;
            }
            if (FormAlreadyActivated)
            {
                CreateFilterSQL();
            }
        }

        /// <summary>
        /// Keeps both grids scrolled to the same row so their parallel rows stay side by side;
        /// errors while setting the index are ignored.
        /// </summary>
        private void dataGridView2_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView2.FirstDisplayedScrollingRowIndex;
            }
            catch { }
        }

        /// <summary>
        /// Same keys as dataGridView1_KeyDown, acting on the second grid.
        /// </summary>
        private void dataGridView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }

            if (e.Alt == true && e.KeyCode == Keys.X)
            {
                toolStripButtonClearilter.PerformClick();
            }

            if (e.KeyCode == Keys.Return) { return; }
            if (dataGridView2.CurrentCell.ColumnIndex > 1)
            {
                if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Space)
                {
                    CurrColumn = dataGridView2.CurrentCell.ColumnIndex;
                    CurrRow = dataGridView2.CurrentCell.RowIndex;
                    PreviousCurrRow = CurrRow;
                    PreviousCurrColumn = CurrColumn;
                    CallVELVETRO(dataGridView2);
                }
            }
            else
            {
                ouQuickSearch1.KeyDownAnalizer(e.KeyCode, null, dataGridView2, ref _FieldTable, 1, e.Shift);
            }
        }

        /// <summary>
        /// Same as dataGridView1_KeyPress, acting on the second grid.
        /// </summary>
        private void dataGridView2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (dataGridView2.CurrentCell.ColumnIndex > 1 && e.KeyChar != '\t' && e.KeyChar != '\r' && e.KeyChar != (char)Keys.Escape && e.KeyChar != ' ')
            {
                CurrColumn = dataGridView2.CurrentCell.ColumnIndex;
                eKeyChar = e.KeyChar.ToString();
                CurrRow = dataGridView2.CurrentCell.RowIndex;
                CallVELVETRO(dataGridView2);
                eKeyChar = "";
            }
            else
            {
                if (e.KeyChar == '\r') { return; }
                if (e.KeyChar == ' ' && dataGridView2.CurrentCell.ColumnIndex < 2) { return; }
                ouQuickSearch1.KeyPressAnalizer(e.KeyChar, null, dataGridView2, ref ColumnDescriptionTable, 1, MyDORVOTRO_Interface, "Filter");
            }
        }

        /// <summary>
        /// Same cancelling rules as dataGridView1_CellBeginEdit.
        /// </summary>
        private void dataGridView2_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == 0) { e.Cancel = true; return; }
            if (e.ColumnIndex > 1) { e.Cancel = true; }
        }

        private void dataGridView2_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 1 && e.RowIndex >= 0)
            {
                CurrColumn = e.ColumnIndex; CurrRow = e.RowIndex;
                CallVELVETRO(dataGridView2);
            }
        }

        /// <summary>
        /// Same as dataGridView1_EditingControlShowing.
        /// </summary>
        private void dataGridView2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                ((ComboBox)e.Control).DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        private void dataGridView2_MouseClick(object sender, MouseEventArgs e)
        {
            ouQuickSearch1.ClearQuickSearch();
        }

        /// <summary>
        /// Mirrors the first grid's scroll onto the second while the second is visible.
        /// </summary>
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        { 
            try
            {
                if (dataGridView2.Visible == true)
                {
                    dataGridView2.FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex;
                }
            }
            catch { }
        }

        /// <summary>
        /// Toggles the additional filter between OR and none by setting the combo's text; the
        /// combo's TextChanged handler then applies the mode.
        /// </summary>
        private void toolStripButton1_Click_2(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) { return; }

            if (toolStripComboBoxAddFilter.Text.Trim() == "")
            {
                toolStripComboBoxAddFilter.SelectedIndex = 1;
                toolStripComboBoxAddFilter.Text = toolStripComboBoxAddFilter.Items[1].ToString();
            }
            else
            {
                toolStripComboBoxAddFilter.SelectedIndex = 0;
                toolStripComboBoxAddFilter.Text = "";
            }
            dataGridView2.FirstDisplayedScrollingRowIndex = dataGridView1.FirstDisplayedScrollingRowIndex;
        }

        /// <summary>
        /// The menu copy of the combo forwards its text to the toolbar combo, whose handler applies
        /// the mode, and closes the Tools menu.
        /// </summary>
        private void toolStripComboBox1_TextChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) { return; }

            toolStripComboBoxAddFilter.Text = toolStripComboBox1.Text;
            toolsToolStripMenuItem.DropDown.Close();
        }

        /// <summary>
        /// Flips the menu check, mirrors it onto the toolbar button, and applies OR when checked or
        /// no join otherwise.
        /// </summary>
        private void textBeforeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBeforeImageToolStripMenuItem.Checked = !textBeforeImageToolStripMenuItem.Checked;
            toolStripButton1.Checked = textBeforeImageToolStripMenuItem.Checked;
            toolsToolStripMenuItem.DropDown.Close();

            if (toolStripButton1.Checked)
            {
                toolStripComboBoxAddFilter.SelectedIndex = 1;
                AdditionalFilter(1);
            }
            else
            {
                toolStripComboBoxAddFilter.SelectedIndex = 0;
                AdditionalFilter(0);
            }
        }

        /// <summary>
        /// The Tools menu items below forward to the matching toolbar handlers with null arguments,
        /// which none of those handlers read.
        /// </summary>
        private void clearFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonClearilter_Click(null,null);
        }

        private void setFilterBySelectedCellsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButton3_Click(null, null);
        }

        private void uncheckRecordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonClearCheckedRecords_Click(null, null);
        }

        private void checkSQLCommandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButton2_Click(null, null);
        }

        private void manuallyConstructSQLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripEnableSQLUpdate_Click(null, null);
        }

        private void copyXMLToClipboardForMacroCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            forMacroCodeToolStripMenuItem_Click(null, null);
        }

        private void copyXMLToClipboardForCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            forCToolStripMenuItem_Click(null, null);
        }

        private void copySQLCommandToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonCopySQL_Click(null, null);
        }

        /// <summary>
        /// Shows only ticked fields when the toggle is on; turning it off shows all rows again,
        /// except the ones HideNotVisibleRows hides.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            showOnlyTheFieldsUsedInTheFilterToolStripMenuItem.Checked = toolStripButton4.Checked;
            if (toolStripButton4.Checked) { HideRowsByFiler(); } else { UnHideRowsByFiler(); }
        }

        void HideRowsByFiler()
        {
            RealHideRows(dataGridView1);
        }

        /// <summary>
        /// Hides a row in both grids when its checkbox holds an explicit false. Rows whose checkbox
        /// is null, such as rows cleared by EmptyFilter, stay visible. The parameter hides the
        /// field named dataGridView1, while dataGridView2 here is the field.
        /// </summary>
        void RealHideRows(DataGridView dataGridView1)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Cells[0].Value != null && MyGalmeBex.GetBooleanValue(dataGridView1.Rows[i].Cells[0].Value.ToString()) == false)
                {
                    dataGridView1.Rows[i].Visible = false;
                    dataGridView2.Rows[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows every row in both grids, then hides again the rows that must never be shown.
        /// </summary>
        private void UnHideRowsByFiler()
        {
            RealUnHideRowsByFiler(dataGridView1, true);
            RealUnHideRowsByFiler(dataGridView2, true);
            HideNotVisibleRows();
        }

        private void RealUnHideRowsByFiler(DataGridView dataGridView1, bool VisibleBool)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Visible = VisibleBool;
            }
        }

        /// <summary>
        /// Flips the toolbar toggle by hand, since setting Checked in code does not raise its Click
        /// event, and then applies the new state.
        /// </summary>
        private void showOnlyTheFieldsUsedInTheFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButton4.Checked = !toolStripButton4.Checked;
            toolStripButton4_Click(null, null);
            toolsToolStripMenuItem.DropDown.Close();
        }

		/// <summary>
		/// Drops the table references and disposes the two helper objects once the form has closed.
		/// </summary>
		private void FormFilter_FormClosed(object sender, FormClosedEventArgs e)
		{
			_DataTable = null;
			_FieldTable = null;
			ColumnDescriptionTable = null;
			MyVELVETRO_Tools.Dispose();
			MyGalmeBex.Dispose();
			TableForCellFiltering = null;
		}
	}
}
