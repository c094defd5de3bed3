/*
 * Defines the event-argument objects passed between a grid-style data view and its event handlers
 * around style loading, filtering, sorting, grid refresh, button clicks, drag and drop, tree
 * expand and collapse, log restore and record marking. Every class derives from EventArgs and is a
 * plain holder: each constructor copies its parameters into private fields and properties expose
 * them. Settable properties let a handler change a value on the shared args object, so code that
 * raised the event sees the change if it reads the property after the handlers return. Read-only
 * properties are fixed at construction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using OA_BusinessObject;
using GalmeBex;


using DevExpress.XtraReports;
using DevExpress.XtraPrinting;



namespace VELVETRO {
    #region ArgsClasses

    /// <summary>
    /// Carries a grid style as an XML string, the tree column name and a statistics flag. All three
    /// are settable, so a handler can swap the style or toggle statistics on the same instance.
    /// </summary>
    public class AfterLoadStyleArgs : EventArgs {
        string _GriStyleXML;
        string _TreeColumnName;
        bool _ShowStatistic;

        public AfterLoadStyleArgs(string GriStyleXML, string TreeColumnName, bool ShowStatistic) {
            _GriStyleXML = GriStyleXML;
            _TreeColumnName = TreeColumnName;
            _ShowStatistic = ShowStatistic;
        }

        public string GriStyleXML { get { return _GriStyleXML; } set { _GriStyleXML = value; } }
        public string TreeColumnName { get { return _TreeColumnName; } set { _TreeColumnName = value; } }
        public bool ShowStatistic { get { return _ShowStatistic; } set { _ShowStatistic = value; } }
    }

    /// <summary>
    /// Raised before the filter is shown. Setting Cancel to true is how a handler signals that the
    /// filter step should not go ahead. The WHERE string, filter XML and manual flag can be
    /// replaced before the filter uses them.
    /// </summary>
    public class BeforeFilterShowArgs : EventArgs {
        bool _cancel;
        string _SQL_WHERESring;
        string _FilterXML;
        bool _SQL_WHEREManual;
        /// <summary>
        /// Stores the reference passed in, not a copy. Edits a handler makes to this table's rows
        /// or columns are therefore seen by everyone else holding the same table.
        /// </summary>
        System.Data.DataTable _SourceDataTable;

        public BeforeFilterShowArgs(bool Cancel, string SQL_WHERESring, string FilterXML, bool SQL_WHEREManual, System.Data.DataTable SourceDataTable) {
            _cancel = Cancel;
            _SQL_WHERESring = SQL_WHERESring;
            _FilterXML = FilterXML;
            _SQL_WHEREManual = SQL_WHEREManual;
            _SourceDataTable = SourceDataTable;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public string SQL_WHERESring { get { return _SQL_WHERESring; } set { _SQL_WHERESring = value; } }
        public string FilterXML { get { return _FilterXML; } set { _FilterXML = value; } }
        public bool SQL_WHEREManual { get { return _SQL_WHEREManual; } set { _SQL_WHEREManual = value; } }
        public System.Data.DataTable SourceDataTable { get { return _SourceDataTable; } set { _SourceDataTable = value; } }
    }

    /// <summary>
    /// Holds the result of building a filter: the WHERE text, its XML form, the manual flag, the
    /// data table, a FeedBack flag and a sort string. All of these can be changed by a handler. The
    /// two wizard identifiers can only be set through the constructor.
    /// </summary>
    public class AfterConstructFilterArgs : EventArgs {
        string _SQL_WHERESring;
        string _FilterXML;
        bool _SQL_WHEREManual;
        DataTable _Datatable;
        bool _FeedBack;
        string _SortResult;
        int _WizardID;
        int _WizardTableID;

        public AfterConstructFilterArgs(string SQL_WHERESring, string FilterXML, bool SQL_WHEREManual, System.Data.DataTable pDatatable, bool FeedBack, string SortResult, int WizardID, int WizardTableID) {
            _SQL_WHERESring = SQL_WHERESring;
            _FilterXML = FilterXML;
            _SQL_WHEREManual = SQL_WHEREManual;
            _Datatable = pDatatable;
            _FeedBack = FeedBack;
            _SortResult = SortResult;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
        }

        public string SQL_WHERESring { get { return _SQL_WHERESring; } set { _SQL_WHERESring = value; } }
        public string FilterXML { get { return _FilterXML; } set { _FilterXML = value; } }
        public bool SQL_WHEREManual { get { return _SQL_WHEREManual; } set { _SQL_WHEREManual = value; } }
        public System.Data.DataTable pDatatable { get { return _Datatable; } set { _Datatable = value; } }
        public bool FeedBack { get { return _FeedBack; } set { _FeedBack = value; } }
        public string SortResult { get { return _SortResult; } set { _SortResult = value; } }
        /// <summary>
        /// Has no setter, unlike the filter fields above, so a handler can read the wizard
        /// identifiers but never change them.
        /// </summary>
        public int WizardID { get { return _WizardID; } }
        public int WizardTableID { get { return _WizardTableID; } }
    }

    /// <summary>
    /// SortResult is read-only here, while the table can be replaced. A handler can therefore
    /// substitute a different DataTable but must keep the sort expression that was built.
    /// </summary>
    public class AfterConstructSortArgs : EventArgs {
        string _SortResult;
        DataTable _Datatable;

        public AfterConstructSortArgs(string SortResult, DataTable pDatatable) {
            _SortResult = SortResult;
            _Datatable = pDatatable;
        }
        public string SortResult { get { return _SortResult; } }
        public System.Data.DataTable pDatatable { get { return _Datatable; } set { _Datatable = value; } }
    }

    /// <summary>
    /// Carries only the table after sorting. A handler may assign a different table to pDatatable.
    /// </summary>
    public class AfterSortArgs : EventArgs {
        DataTable _Datatable;

        public AfterSortArgs(DataTable pDatatable) {
            _Datatable = pDatatable;
        }
        public System.Data.DataTable pDatatable { get { return _Datatable; } set { _Datatable = value; } }
    }

    /// <summary>
    /// Raised before the grid is refreshed and can be cancelled through Cancel. The table,
    /// RedundantColumnsFirstIndex and sort string can be reassigned. WizardID and WizardTableID
    /// stay as constructed.
    /// </summary>
    public class BeforeRefreshGridArgs : EventArgs {
        bool _cancel;
        DataTable _Datatable;
        int _WizardID;
        int _WizardTableID;
        int _RedundantColumnsFirstIndex;
        string _SortResult;


        public BeforeRefreshGridArgs(bool Cancel, DataTable pDatatable, int WizardID, int WizardTableID, int RedundantColumnsFirstIndex, string SortResult) {
            _cancel = Cancel;
            _Datatable = pDatatable;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _RedundantColumnsFirstIndex = RedundantColumnsFirstIndex;
            _SortResult = SortResult;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public DataTable pDatatable { get { return _Datatable; } set { _Datatable = value; } }
        public int WizardID { get { return _WizardID; } }
        public int WizardTableID { get { return _WizardTableID; } }
        public int RedundantColumnsFirstIndex { get { return _RedundantColumnsFirstIndex; } set { _RedundantColumnsFirstIndex = value; } }
        public string SortResult { get { return _SortResult; } set { _SortResult = value; } }
    }

    /// <summary>
    /// Describes a drill-down button click by row index, column index, column name, macro name, DLL
    /// name, form name and a DPCCstruct value. Cancel, DPCC and MacroName are the only writable
    /// members.
    /// </summary>
    public class DrillDownButtonClickArgs : EventArgs {
        bool _cancel;
        DPCCstruct _DPCC;
        int _rowIndex;
        int _columnIndex;
        string _columnName;
        string _MacroName;
        string _DLL;
        string _FormName;

        /// <summary>
        /// Cancel is not a constructor parameter, so _cancel starts at its default of false. Only a
        /// handler setting Cancel changes it.
        /// </summary>
        public DrillDownButtonClickArgs(int RowIndex, int ColumnIndex, string ColumnName, string MacroName, string DLL, string FormName, DPCCstruct DPCC) {
            _DPCC = DPCC;
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _MacroName = MacroName;
            _DLL = DLL;
            _FormName = FormName;
        }
        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public DPCCstruct DPCC { get { return _DPCC; } set { _DPCC = value; } }
        public int RowIndex { get { return _rowIndex; } }
        public int ColumnIndex { get { return _columnIndex; } }
        public string ColumnName { get { return _columnName; } }
        /// <summary>
        /// MacroName is the only name that can be changed here. ColumnName, DLL and FormName have
        /// getters only.
        /// </summary>
        public string MacroName { get { return _MacroName; } set { _MacroName = value; } }
        public string DLL { get { return _DLL; } }
        public string FormName { get { return _FormName; } }
    }

    /// <summary>
    /// Carries the same click details as the drill-down args but has no Cancel member. DPCC is its
    /// only settable property, so handlers cannot change the macro name for this kind of click.
    /// </summary>
    public class MisceleniousButtonClickArgs : EventArgs {
        DPCCstruct _DPCC;
        int _rowIndex;
        int _columnIndex;
        string _columnName;
        string _MacroName;
        string _DLL;
        string _FormName;

        public MisceleniousButtonClickArgs(int RowIndex, int ColumnIndex, string ColumnName, string MacroName, string DLL, string FormName, DPCCstruct DPCC) {
            _DPCC = DPCC;
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _MacroName = MacroName;
            _DLL = DLL;
            _FormName = FormName;
        }
        public DPCCstruct DPCC { get { return _DPCC; } set { _DPCC = value; } }
        public int RowIndex { get { return _rowIndex; } }
        public int ColumnIndex { get { return _columnIndex; } }
        public string ColumnName { get { return _columnName; } }
        public string MacroName { get { return _MacroName; } }
        public string DLL { get { return _DLL; } }
        public string FormName { get { return _FormName; } }
    }

    /// <summary>
    /// Has no fields. Handlers learn only that the refresh happened.
    /// </summary>
    public class AfterRefreshGridArgs : EventArgs {
        public AfterRefreshGridArgs() {
        }
    }

    /// <summary>
    /// Wraps a single string returned by an additional button. It is fixed at construction and has
    /// no setter.
    /// </summary>
    public class AdditionalButtonReturnsValueArgs : EventArgs {
        string _ReturnValue;

        public AdditionalButtonReturnsValueArgs(string ReturnValue) {
            _ReturnValue = ReturnValue;
        }
        public string ReturnValue { get { return _ReturnValue; } }
    }


    /// <summary>
    /// Raised before a drag-and-drop and can be cancelled. It records the row under the mouse-down
    /// as both a DataTable row index and a grid row index. The two indices are passed separately
    /// and nothing here keeps them equal, so a handler must use the one matching the collection it
    /// indexes.
    /// </summary>
    public class BeforeDragDropArgs : EventArgs {
        bool _cancel;
        int _DataTableRowIndexFromMouseDown;
        int _GridRowIndexFromMouseDown;


        public BeforeDragDropArgs(bool Cancel, int DataTableRowIndexFromMouseDown, int GridRowIndexFromMouseDown) {
            _cancel = Cancel;
            _DataTableRowIndexFromMouseDown = DataTableRowIndexFromMouseDown;
            _GridRowIndexFromMouseDown = GridRowIndexFromMouseDown;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public int DataTableRowIndexFromMouseDown { get { return _DataTableRowIndexFromMouseDown; } }
        public int GridRowIndexFromMouseDown { get { return _GridRowIndexFromMouseDown; } }
    }

    /// <summary>
    /// Extends the drag-drop data with the drop target's row, again as both a DataTable index and a
    /// grid index. For example, a drag from grid row 2 to grid row 5 arrives as
    /// GridRowIndexFromMouseDown 2 and GridRowIndexOfItemUnderMouseToDrop 5. Only Cancel is
    /// writable.
    /// </summary>
    public class AfterDragDropArgs : EventArgs {
        bool _cancel;
        int _DataTableRowIndexFromMouseDown;
        int _DataTableRowIndexOfItemUnderMouseToDrop;
        int _GridRowIndexFromMouseDown;
        int _GridRrowIndexOfItemUnderMouseToDrop;

        public AfterDragDropArgs(bool Cancel, int DataTableRowIndexFromMouseDown, int DataTableRowIndexOfItemUnderMouseToDrop, int GridRowIndexFromMouseDown, int GridRrowIndexOfItemUnderMouseToDrop) {
            _cancel = Cancel;
            _DataTableRowIndexFromMouseDown = DataTableRowIndexFromMouseDown;
            _DataTableRowIndexOfItemUnderMouseToDrop = DataTableRowIndexOfItemUnderMouseToDrop;
            _GridRowIndexFromMouseDown = GridRowIndexFromMouseDown;
            _GridRrowIndexOfItemUnderMouseToDrop = GridRrowIndexOfItemUnderMouseToDrop;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public int DataTableRowIndexFromMouseDown { get { return _DataTableRowIndexFromMouseDown; } }
        public int DataTableRowIndexOfItemUnderMouseToDrop { get { return _DataTableRowIndexOfItemUnderMouseToDrop; } }
        public int GridRowIndexFromMouseDown { get { return _GridRowIndexFromMouseDown; } }
        /// <summary>
        /// The public name differs in spelling from the backing field
        /// _GridRrowIndexOfItemUnderMouseToDrop. Callers use this property name.
        /// </summary>
        public int GridRowIndexOfItemUnderMouseToDrop { get { return _GridRrowIndexOfItemUnderMouseToDrop; } }
    }

    /// <summary>
    /// Raised before a tree node is expanded or collapsed. It carries the TreeGridViewLib action
    /// and the node's integer ID, both read-only. Cancel can be set by a handler.
    /// </summary>
    public class BeforeExpandCollapseArgs : EventArgs {
        bool _cancel;
        TreeGridViewLib.TreeGridViewAction _Action;
        int _NodeID;


        public BeforeExpandCollapseArgs(bool Cancel, TreeGridViewLib.TreeGridViewAction Action, int NodeID) {
            _cancel = Cancel;
            _Action = Action;
            _NodeID = NodeID;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public TreeGridViewLib.TreeGridViewAction Action { get { return _Action; } }
        public int NodeID { get { return _NodeID; } }
    }
    /// <summary>
    /// Same shape as the before-args: action and node ID are fixed, while Cancel stays writable on
    /// this after-event too.
    /// </summary>
    public class AfterExpandCollapseArgs : EventArgs {
        bool _cancel;
        TreeGridViewLib.TreeGridViewAction _Action;
        int _NodeID;


        public AfterExpandCollapseArgs(bool Cancel, TreeGridViewLib.TreeGridViewAction Action, int NodeID) {
            _cancel = Cancel;
            _Action = Action;
            _NodeID = NodeID;
        }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public TreeGridViewLib.TreeGridViewAction Action { get { return _Action; } }
        public int NodeID { get { return _NodeID; } }
    }

    /// <summary>
    /// Passes the log identifiers as one string, read-only, before a restore. Nothing here splits
    /// or checks that string.
    /// </summary>
    public class BeforeRestoreLogArgs : EventArgs {
        string _LogIDs;



        public BeforeRestoreLogArgs(string LogIDs) {
            _LogIDs = LogIDs;
        }
        public string LogIDs { get { return _LogIDs; } }
    }

    /// <summary>
    /// Reports whether the record mark is checked at the moment of the key press. Handlers can read
    /// the value but cannot change it.
    /// </summary>
    public class RecordMarkKeyDownArgs : EventArgs {
        bool _Checked;

        public RecordMarkKeyDownArgs(bool Checked) {
            _Checked = Checked;
        }
        public bool Checked { get { return _Checked; } }
    }


    #endregion ArgsClasses

}
