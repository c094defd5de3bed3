using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace VELVETRO
{
    public partial class FormStyle : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Resources.ResourceManager LocRM;

        // the caller's grid, statistics strip and data
        private TreeGridViewLib.TreeGridView _dataGridView;
        private DataGridView _StatisticdataGridView;
        private DataTable _DataTable;
        private DataTable _FieldTable;
        private DataTable _Statistics;
        private DataTable _StatisticFuncionts;
        private DataTable _StatisticsSavedForRestore;
        private int _currentRow;
        private int _currentColumn;
        private string TableName;
        private string StyleName;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool IsDB;
        private bool IsDBCe;
        private string FieldsManagedFromDPCC;
        private string FieldsNotVisible;
        private bool ParentIsMDI;

        // the settings handed back after OK, and their values when the screen opened
        public bool _ShowRowHeadeNumber;
        public int _EvenRowBackColor;
        public string _TreeColumnName;
        public string _ImageColumnNameForTreeColumn;
        public bool _ShowStatistic;
        public bool _ShowCollapsedTree;
        public bool _ShowCheckBoxInGridPreview;
        public decimal _CollapsLevel;
        private bool _ShowRowHeadeNumberSaved;
        private int _EvenRowBackColorSaved;
        private string _TreeColumnNameSaved;
        private string _ImageColumnNameForTreeColumnSaved;
        private bool _ShowStatisticSaved;
        private bool _ShowCollapsedTreeSaved;
        private bool _ShowCheckBoxInGridPreviewSaved;
        private decimal _CollapsLevelSaved;

        // the tree of sections and columns on the left
        private DataTable StyleTypes;
        private int GridViewColumRows;
        private int SourceIndexAutoinc = -1;
        private string ColumnstyleStr = "Column style";
        private string GriStyleXML = "";
        private string Savedtyle = "";
        private string NewColumnsList = "";
        private bool FormAlreadyActivated;
        private bool SelectionChangedIsInProgreass;
        private Font fntBold;
        private Font fntRegular;
        private Rectangle dragBoxFromMouseDown;
        private int rowIndexFromMouseDown;
        private int rowIndexFromMouseMove;
        private int rowIndexOfItemUnderMouseToDrop;

        public FormStyle(int pCurrentRow, int pCurrentColumn, DataTable pDataTable, DataTable pFieldTable, TreeGridViewLib.TreeGridView pdataGridView,
            DataGridView pStatisticdataGridView, DataTable pStatistics, DataTable pStatisticFuncionts, DataTable pStatisticsSavedForRestore,
            bool pShowRowHeadeNumber, int pEvenRowBackColor, string pTreeColumnName, string pImageColumnNameForTreeColumn, string pTableName,
            string pStyleName, SqlConnection pDBConnection, DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsManagedFromDPCC,
            string pFieldsNotVisible, bool pParentIsMDI, bool pShowCollapsedTree, bool pShowCheckBoxInGridPreview, decimal pCollapsLevel)
            : this(pCurrentRow, pCurrentColumn, pDataTable, pFieldTable, pdataGridView, pStatisticdataGridView, pStatistics, pStatisticFuncionts, pStatisticsSavedForRestore,
                  pShowRowHeadeNumber, pEvenRowBackColor, pTreeColumnName, pImageColumnNameForTreeColumn, pTableName, pStyleName, pDBConnection, null,
                  pDORVOTRO_Interface, pFieldsManagedFromDPCC, pFieldsNotVisible, pParentIsMDI, pShowCollapsedTree, pShowCheckBoxInGridPreview, pCollapsLevel)
        {
        }

        public FormStyle(int pCurrentRow, int pCurrentColumn, DataTable pDataTable, DataTable pFieldTable, TreeGridViewLib.TreeGridView pdataGridView,
            DataGridView pStatisticdataGridView, DataTable pStatistics, DataTable pStatisticFuncionts, DataTable pStatisticsSavedForRestore,
            bool pShowRowHeadeNumber, int pEvenRowBackColor, string pTreeColumnName, string pImageColumnNameForTreeColumn, string pTableName,
            string pStyleName, SqlCeConnection pDBCeConnection, DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsManagedFromDPCC,
            string pFieldsNotVisible, bool pParentIsMDI, bool pShowCollapsedTree, bool pShowCheckBoxInGridPreview, decimal pCollapsLevel)
            : this(pCurrentRow, pCurrentColumn, pDataTable, pFieldTable, pdataGridView, pStatisticdataGridView, pStatistics, pStatisticFuncionts, pStatisticsSavedForRestore,
                  pShowRowHeadeNumber, pEvenRowBackColor, pTreeColumnName, pImageColumnNameForTreeColumn, pTableName, pStyleName, null, pDBCeConnection,
                  pDORVOTRO_Interface, pFieldsManagedFromDPCC, pFieldsNotVisible, pParentIsMDI, pShowCollapsedTree, pShowCheckBoxInGridPreview, pCollapsLevel)
        {
        }

        private FormStyle(int pCurrentRow, int pCurrentColumn, DataTable pDataTable, DataTable pFieldTable, TreeGridViewLib.TreeGridView pdataGridView,
            DataGridView pStatisticdataGridView, DataTable pStatistics, DataTable pStatisticFuncionts, DataTable pStatisticsSavedForRestore,
            bool pShowRowHeadeNumber, int pEvenRowBackColor, string pTreeColumnName, string pImageColumnNameForTreeColumn, string pTableName,
            string pStyleName, SqlConnection pDBConnection, SqlCeConnection pDBCeConnection, DORVOTRO_Interface pDORVOTRO_Interface, string pFieldsManagedFromDPCC,
            string pFieldsNotVisible, bool pParentIsMDI, bool pShowCollapsedTree, bool pShowCheckBoxInGridPreview, decimal pCollapsLevel)
        {
            _currentRow = pCurrentRow;
            _currentColumn = pCurrentColumn;
            _DataTable = pDataTable;
            _FieldTable = pFieldTable;
            _dataGridView = pdataGridView;
            _StatisticdataGridView = pStatisticdataGridView;
            _Statistics = pStatistics;
            _StatisticFuncionts = pStatisticFuncionts;
            _StatisticsSavedForRestore = pStatisticsSavedForRestore;
            _ShowRowHeadeNumber = _ShowRowHeadeNumberSaved = pShowRowHeadeNumber;
            _EvenRowBackColor = _EvenRowBackColorSaved = pEvenRowBackColor;
            _TreeColumnName = _TreeColumnNameSaved = pTreeColumnName;
            _ImageColumnNameForTreeColumn = _ImageColumnNameForTreeColumnSaved = pImageColumnNameForTreeColumn;
            _ShowStatistic = _ShowStatisticSaved = pStatisticdataGridView != null && pStatisticdataGridView.Visible;
            _ShowCollapsedTree = _ShowCollapsedTreeSaved = pShowCollapsedTree;
            _ShowCheckBoxInGridPreview = _ShowCheckBoxInGridPreviewSaved = pShowCheckBoxInGridPreview;
            _CollapsLevel = _CollapsLevelSaved = pCollapsLevel;
            TableName = pTableName;
            StyleName = pStyleName;
            DBConnection = pDBConnection;
            DBCeConnection = pDBCeConnection;
            IsDB = pDBConnection != null;
            IsDBCe = pDBCeConnection != null;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            FieldsManagedFromDPCC = pFieldsManagedFromDPCC ?? "";
            FieldsNotVisible = pFieldsNotVisible ?? "";
            ParentIsMDI = pParentIsMDI;

            InitializeComponent();
            fntRegular = new Font(treeGridView1.Font, FontStyle.Regular);
            fntBold = new Font(treeGridView1.Font, FontStyle.Bold);

            StyleTypes = new DataTable();
            FillStyleTypes();
            FillGriFieldValues();
            ConstructTree();
            FillStatisticFunctions();
            FillImageColumn();
            FillNumericFormats();
            FillDateFormats();
            FillPropertiesFromDatGridView();
            FindAutoincFildName();
            Savedtyle = MyVELVETRO_Tools.GetGridStyle(_dataGridView, _StatisticFuncionts, _ShowRowHeadeNumberSaved, _EvenRowBackColorSaved, _TreeColumnNameSaved,
                _ImageColumnNameForTreeColumnSaved, _ShowStatisticSaved, true, true, true, _ShowCollapsedTreeSaved, _ShowCheckBoxInGridPreviewSaved, _CollapsLevelSaved);
            FormAlreadyActivated = true;
            FirstSelection();
        }

        /// <summary>
        /// SourceIndexAutoinc: the index of the table's auto-increment column, -1 without one.
        /// </summary>
        private void FindAutoincFildName()
        {
            SourceIndexAutoinc = -1;
            if (_DataTable == null) return;
            foreach (DataColumn column in _DataTable.Columns)
            {
                if (column.AutoIncrement)
                {
                    SourceIndexAutoinc = column.Ordinal;
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the settings of the tree row of the grid's current column, else of the first column row.
        /// </summary>
        private void FirstSelection()
        {
            if (treeGridView1.Rows.Count == 0) return;
            int index = Math.Min(GridViewColumRows + 1, treeGridView1.Rows.Count - 1);
            for (int i = 0; i < treeGridView1.Rows.Count; i++)
            {
                if (treeGridView1.Rows[i].Cells[5].Value != null && treeGridView1.Rows[i].Cells[5].Value.ToString() == _currentColumn.ToString()
                    && treeGridView1.Rows[i].Cells["OriginalName"].Value != null && treeGridView1.Rows[i].Cells["OriginalName"].Value.ToString() != "")
                {
                    index = i;
                    break;
                }
            }
            FormAlreadyActivated = false;
            treeGridView1.CurrentCell = treeGridView1.Rows[index].Cells[3];
            FormAlreadyActivated = true;
            SelectionChanged(index);
        }

        /// <summary>
        /// Loads the settings of the chosen tree row and, for a column row, puts the grid's current
        /// cell on that column.
        /// </summary>
        private void SelectionChanged(int index)
        {
            if (SelectionChangedIsInProgreass || index < 0) return;
            SelectionChangedIsInProgreass = true;
            try
            {
                Fill_4_TabValues(index);
                if (treeGridView1.Rows[index].Cells["OriginalName"].Value != null && treeGridView1.Rows[index].Cells["OriginalName"].Value.ToString() != "")
                {
                    _currentColumn = int.Parse(treeGridView1.Rows[index].Cells[5].Value.ToString());
                    FocusOn_dataGridViewColumn_currentColumn();
                }
            }
            catch
            {
            }
            SelectionChangedIsInProgreass = false;
        }

        /// <summary>
        /// Hides the grid's columns named in FieldsNotVisible.
        /// </summary>
        private void HideNotVisibleColumns()
        {
            foreach (string name in FieldsNotVisible.Split(','))
            {
                if (name.Trim() != "" && _dataGridView.Columns.Contains(name.Trim()))
                    _dataGridView.Columns[name.Trim()].Visible = false;
            }
        }

        /// <summary>
        /// After an emptied style: the frozen columns and the hidden ones again.
        /// </summary>
        private void SetFrozenHideColumnsStyle()
        {
            SetFrozenColumnIndex(GetLastFrozenColumnName());
            HideNotVisibleColumns();
        }
    }
}
