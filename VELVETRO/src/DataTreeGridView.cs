/*
 * Declares the state of a user control that shows a DataTable in a tree grid (treeGridView1)
 * beside a separate statistics grid (dataGridViewStat), and the events it raises to its host. A
 * host configures the control by setting public flags and fields before binding a table. FormDPCC,
 * for example, turns on EnableFined, EnableQuickSearch and EnableFilter and then calls
 * SetDataSourse. Data can come through a SqlClient set or a SqlServerCe set of connection, adapter
 * and command builder, each with its own pair of flags. The before and after events let the host
 * take part in edits, deletes, exports, imports, copies, pastes and row moves, for example by
 * setting Cancel on BeforeUpdateArgs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting.Utilities;
using System.Data.SqlServerCe;
using System.Reflection;
namespace VELVETRO
{
    public partial class DataTreeGridView : System.Windows.Forms.UserControl
    {
        #region Variable declaration

        /// <summary>
        /// Typed as object, so its members can only be reached through reflection or dynamic
        /// dispatch and are not checked at compile time.
        /// </summary>
        private object InstanceRunMacro;
        private System.Reflection.Assembly AssemblyRunMacro;
        public int WizardID;
        public int WizardTableID;
        public bool CalledFromWizard;
        public bool FromIsShoven;
        private string TaskMenuGUID;

        public System.Resources.ResourceManager LocRM;
        public string LanguageAbreviation;

        public bool DonotRiseSelectionChange;
        public bool DonotUseAdvancedBorderStyle;

        /// <summary>
        /// Two pairs, one flag per provider, matching the SqlClient and SqlServerCe connection sets
        /// declared further down.
        /// </summary>
        public bool SQL_Update;
        public bool SQLCE_Update;
        public bool SQL_Connection;
        public bool SQLCE_Connection;

        public bool FieldsDescription;
        public bool SaveProperties;
        /// <summary>
        /// As class fields, all of these start false, so each feature stays off until the host sets
        /// it. FormDPCC sets only EnableFined, EnableQuickSearch and EnableFilter on its grids,
        /// which leaves insert, update, delete, export and the rest disabled there.
        /// </summary>
        public bool EnableInsert;
        public bool EnableInsertChild;
        public bool EnableUpdate;
        public bool EnableDuplicate;
        public bool EnableQuickSearch;
        public bool EnableDelete;
        public bool EnableCopy;
        public bool EnablePaste;
        public bool EnablePrint;
        public bool EnableFined;
        public bool EnableSort;
        public bool EnableFilter;
        public bool EnableGroup;
        public bool EnableStyle;
        public bool EnableExport;
        public bool EnableImport;
        public bool EnableChart;
        public bool EnableRecordLog;
        public bool EnableRestoreFromLog;
        public bool EnableAttach;
        public bool EnableRefresh;
        public bool EnableFormOptions;
        public bool EnableDrillDown;
        public bool EnableDragDrop;
        public bool EnableTreeMoveUp;
        public bool EnableTreeMoveDown;
        public bool EnableTreeMoveRight;
        public bool EnableTreeMoveLeft;
        
        public bool EnableCollapsAll;
        public bool EnableExpandAll;

        public bool EnableLastCellEndEditOnTabKeyPress;
        public bool EnableSavedSelectedCellUftedUpdate;
        public bool ForceRefrerGridAfterSort;
        public bool OmmitSettingAutoScrollBars;

        /// <summary>
        /// Public, so the host can read this selection snapshot and also overwrite it.
        /// SelectedCells is a rectangular array, so every row of it holds the same number of
        /// entries.
        /// </summary>
        public int[] SelectedRows;
        public int[,] SelectedCells;

        int GridCurrentRowIndex;
        int GridCurrentColumnIndex;

        string DateTimeFormat;

        //Events declaration


        #region Before, after data manipulation events
        public event BeforeInsertEventHandler BeforeInsert;
        /// <summary>
        /// This raiser and every raiser from here to OnAfterMoveRow call the delegate with no null
        /// check, so the host form must attach a handler to each of these events before the control
        /// raises it. Handlers run in the order they were attached, and every one receives the same
        /// args object.
        /// </summary>
        protected virtual void OnBeforeInsert(BeforeInsertArgs e)
        { BeforeInsert(this, e); }

        /// <summary>
        /// The args carry RowIndex and a Cancel flag. FormDPCC's currency grid handler sets Cancel
        /// to true and writes the tick itself through SetCurrency. Its cost centre, cost unit,
        /// budget and purchase plan handlers leave Cancel untouched and also write the tick.
        /// </summary>
        public event BeforeUpdateEventHandler BeforeUpdate;
        protected virtual void OnBeforeUpdate(BeforeUpdateArgs e)
        { BeforeUpdate(this, e); }

        public event BeforeStartUpdateEventHandler BeforeStartUpdate;
        protected virtual void OnBeforeStartUpdate(BeforeStartUpdateArgs e)
        { BeforeStartUpdate(this, e); }
   
        public event BeforeStartDeleteEventHandler BeforeStartDelete;
        protected virtual void OnBeforeStartDelete(BeforeStartDeleteArgs e)
        { BeforeStartDelete(this, e); }

        /// <summary>
        /// Typed as plain EventHandler, unlike its neighbours, so handlers receive only EventArgs
        /// and get no details of the rows deleted.
        /// </summary>
        public event EventHandler AfterEndDelete;

        public event BeforeStartExportEventHandler BeforeStartExport;
        protected virtual void OnBeforeStartExport(BeforeStartExportArgs e)
        { BeforeStartExport(this, e); }

        public event BeforeExportEventHandler BeforeExport;
        protected virtual void OnBeforeExport(BeforeExportArgs e)
        { BeforeExport(this, e); }

        public event AfterExportEventHandler AfterExport;
        protected virtual void OnAfterExport(AfterExportArgs e)
        { AfterExport(this, e); }

        public event BeforeImportEventHandler BeforeImport;
        protected virtual void OnBeforeImport(BeforeImportArgs e)
        { BeforeImport(this, e); }

        public event ImporFormOKClickEventHandler ImporFormOKClick;
        protected virtual void OnImporFormOKClick(ImporFormOKClickArgs e)
        { ImporFormOKClick(this, e); }

        public event BeforeDeleteEventHandler BeforeDelete;
        protected virtual void OnBeforeDelete(BeforeDeleteArgs e)
        { BeforeDelete(this, e); }

        public event BeforeCopyEventHandler BeforeCopy;
        protected virtual void OnBeforeCopy(BeforeCopyArgs e)
        { BeforeCopy(this, e); }

        public event BeforePasteEventHandler BeforePaste;
        protected virtual void OnBeforePaste(BeforePasteArgs e)
        { BeforePaste(this, e); }

        public event BeforeFillStatisticsEventHandler BeforeFillStatistics;
        protected virtual void OnBeforeFillStatistics(BeforeFillStatisticsArgs e)
        { BeforeFillStatistics(this, e); }

        public event BeforeShowLogEventHandler BeforeShowLog;
        protected virtual void OnBeforeShowLog(BeforeShowLogArgs e)
        { BeforeShowLog(this, e); }

        public event BeforeShowAttachEventHandler BeforeShowAttach;
        protected virtual void OnBeforeShowAttach(BeforeShowAttachArgs e)
        { BeforeShowAttach(this, e); }

        public event BeforeMoveRowEventHandler BeforeMoveRow;
        protected virtual void OnBeforeMoveRow(BeforeMoveRowArgs e)
        { BeforeMoveRow(this, e); }

        public event AfterMoveRowEventHandler AfterMoveRow;
        protected virtual void OnAfterMoveRow(AfterMoveRowArgs e)
        { AfterMoveRow(this, e); }

        #endregion

        #region User control events
        /// <summary>
        /// This event and OnMouseUp hide the members inherited from Control instead of overriding
        /// them. Code that subscribes through a Control reference gets the inherited event. The
        /// base class's own mouse handling calls the inherited OnMouseUp, not this one, so only
        /// calls made on a DataTreeGridView reference reach these members.
        /// </summary>
        public event MouseEventHandler MouseUp;
        protected virtual void OnMouseUp(MouseEventArgs e)
        { if (MouseUp != null) MouseUp(this, e); }
        /// <summary>
        /// MouseDown and OnMouseDown hide the inherited Control members in the same way as MouseUp
        /// above.
        /// </summary>
        public event MouseEventHandler MouseDown;
        protected virtual void OnMouseDown(MouseEventArgs e)
        { if (MouseDown != null) MouseDown(this, e); }
        #endregion
        #endregion

        #region Private Variable declaration

        bool IsDoubleClick;
        Int32 MousePosition_X;
        Int32 MousePosition_Y;
        bool FormAlreadyActivated;
        bool SelectionChangedDone;
        bool DonotStartEditing;
        bool DonotCalcStatistick;

        #region SQL
        string _SQL_WHERESring;
        bool _SQL_WHEREManual;
        #endregion

        #region XML
        string _FilterXML;
        string _GroupXML;
        string _TableName;
        string _StyleName;
        string _StyleName_Default;
        #endregion

        #region Others
        /// <summary>
        /// Public, so hosts read and write its rows directly. FormDPCC writes the Check column here
        /// and later collects ticked IDs from it. Row order in this table can differ from display
        /// order, which is why FormDPCC's CellFormatting handlers map the display row through
        /// GetTableIndex first.
        /// </summary>
        public DataTable SourceDataTable;
        public DataTable SourceDataTableFromMacroWizard;
        public bool FormImportOKCliked;
        /// <summary>
        /// Reuses ExportTypeENUM, so import formats are chosen from the same set of values as
        /// export formats.
        /// </summary>
        public ExportTypeENUM ImportType;
        public string ImportFilePathAndName;
        public string ColumnNamesForImport;
        public string[] ColumnNamesForImportDim;
        DataTable _FieldTable;
        public DataTable Statistics;
        DataTable StatisticsSavedForRestore;
        DataTable SourceDataTableCopy;
        bool RestoreStatistic;
        int SelectedRowsCount;

        /// <summary>
        /// The SqlClient set serves SQL Server and the SqlServerCe set below serves SQL Server
        /// Compact. Each command builder generates insert, update and delete commands only for its
        /// own adapter. It can do so only when that adapter's select reads a single table that has
        /// a primary key or unique column.
        /// </summary>
        SqlConnection _Connection;
        SqlDataAdapter _DataAdapter;
        SqlCommandBuilder _Builder;

        SqlCeConnection _CeConnection;
        SqlCeDataAdapter _CeDataAdapter;
        SqlCeCommandBuilder _CeBuilder;

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        bool PrintDataGridSelectedRows;
        FormFind frm;
        OA_BusinessObject.DataBase ActiveDatabase;

        ColumnEditTypeENUM ColumnEditType;
        public DataTable TableForFined;
        string CA_ColumnName;

        //Tree base

        decimal _CollapsLevel;
        bool _ShowCollapsedTree;
        bool _ShowStatistic;
        /// <summary>
        /// The default styles FormDPCC builds set ShowRowHeadeNumber to False in their RowHeader
        /// element and also hide the row header.
        /// </summary>
        bool _ShowRowHeadeNumber;

        bool _ShowCheckBoxInGridPreview;
        public int EvenRowBackColor;

        /// <summary>
        /// Each has the same type as _CollapsLevel, _ShowCollapsedTree and
        /// _ShowCheckBoxInGridPreview above, giving a second slot for their values.
        /// </summary>
        decimal _CollapsLevelSaved;
        bool _ShowCollapsedTreeSaved;
        bool _ShowCheckBoxInGridPreviewSaved;

        /// <summary>
        /// The default styles FormDPCC builds carry a TreeColumnName element with the value Name
        /// for its cost centre and cost unit grids. Its currency, budget and purchase plan styles
        /// have no such element.
        /// </summary>
        string _TreeColumnName;
        string _ImageColumnNameForTreeColumn;
        #endregion

        #region related to quick search and textBoxButton conditioned update
        bool ContextSearch;
        Int32 CurrRow;
        Int32 CurrTreeRow;
        Int32 CurrColumn;
        Int32 SaveCurrColumn;

        bool TextBoxButtonIsWithUpdate;
        #endregion

        #region relate to style_Load
        public bool ExistsTreeColumn;
        public bool LevelFieldExists;
        bool ParentIsMDI;
        int StatWholeWidth;
        #endregion

        string TextBoxButtonKeyChar;

        ToolStrip toolStripTools;
        ToolStrip toolStripMiscellaneous;
        ToolStripMenuItem toolStripMenu;
        ToolStripSplitButton ReportButton;
        ToolStripSplitButton FilterButton;
        ToolStripSplitButton GroupButton;
        ToolStripSplitButton SortButton;
        ToolStripSplitButton StyleButton;
        ToolStripSplitButton DrillDownButton;
        ToolStripButton FormOptionButton;
        ToolStripMenuItem ReportMenu;
        ToolStripMenuItem FilterMenu;
        ToolStripMenuItem GroupMenu;
        ToolStripMenuItem SortMenu;
        ToolStripMenuItem StyleMenu;
        ToolStripMenuItem DrillDownMenu;
        #endregion

        #region User created variabkles
        public ExportTypeENUM exportType;
        public string exportFileName;

        public bool exportCheckBoxAddRelationHyperlinks;

        Rectangle dragBoxFromMouseDown;

        int rowIndexFromMouseDown;
        int rowIndexOfItemUnderMouseToDrop;
        int rowIndexFromMouseMove;
        #endregion

        /// <summary>
        /// Same shapes as SelectedCells and SelectedRows, a rectangular int array and a
        /// one-dimensional one. EnableSavedSelectedCellUftedUpdate is the flag declared alongside
        /// these.
        /// </summary>
        int[,] SavedSelectedCellsUfterUpdate;
        int[] SavedSelectedRowsUfterUpdate;
        public bool EnableClearRedundantEvents;

        public OUCPositionOnVerticalScrollBar[] MyOUCPositionOnVerticalScrollBar;



        #region Designer controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        /// <summary>
        /// Public, so hosts can reach these editor controls directly. The image picker, document
        /// picker and combo box declared near them stay private.
        /// </summary>
        public OUCTextBoxButton oucTextBoxButton1;
        public OUCNumericTextBox oucNumericTextBox1;
        public OUCDateTimePicker oucDateTimePicker1;
        public OUCCheckBox oucCheckBox1;
        private OUCImagePicker oucImagePicker1;
        private OUCDocumentPicker oucDocumentPicker1;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        public System.Windows.Forms.DataGridView dataGridViewStat;
        /// <summary>
        /// Public, so hosts work with the inner grid directly. FormDPCC reads its column widths on
        /// closing, attaches CellClick and RowPrePaint handlers, and casts its cells to
        /// TextBoxAndImageCell to set flag images.
        /// </summary>
        public TreeGridViewLib.TreeGridView treeGridView1;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSunToolStripMenuItem;
        private OUCComboBox oucComboBox1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem colapsAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        public OUCComboButton oucComboButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private OUQuickSearch ouQuickSearch1;
        public System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem attachToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grouptoolStripMenuItem;
        #endregion
    }
}
