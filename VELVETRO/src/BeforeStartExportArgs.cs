/*
 * Bundles the settings of an export: a DataTable to export, the ExportTypeENUM value, a target
 * path, and flags for selected records, visible columns and AdddRelationHyperlins. Cancel, the
 * DataTable and AdddRelationHyperlins are writable, so a handler can set Cancel, substitute a
 * different table or flip that flag. The type, path and two selection flags are fixed at
 * construction.
 */
using System;
using System.Data;

namespace VELVETRO
{
    public class BeforeStartExportArgs : EventArgs
    {
        private bool _cancel;
        private DataTable _DataTableForExport;
        private ExportTypeENUM _ExportType;
        private string _ExportFilePathAndName;
        private bool _ExportSelectedRecords;
        private bool _ExportVisibleColumns;
        private bool _AdddRelationHyperlins;

        /// <summary>
        /// AdddRelationHyperlins comes before ExportVisibleColumns in the parameters, the reverse
        /// of the field and property order. Being adjacent bools, the two swap silently if a caller
        /// mixes them up.
        /// </summary>
        public BeforeStartExportArgs(
            bool Cancel,
            DataTable DataTableForExport,
            ExportTypeENUM ExportType,      
            string ExportFilePathAndName,
            bool ExportSelectedRecords,
            bool AdddRelationHyperlins,
            bool ExportVisibleColumns
            )
        {
            _cancel = Cancel;
            _DataTableForExport = DataTableForExport;
     
            _ExportType = ExportType; 
            _ExportFilePathAndName = ExportFilePathAndName;
            _ExportSelectedRecords = ExportSelectedRecords;
            _AdddRelationHyperlins = AdddRelationHyperlins;
            _ExportVisibleColumns = ExportVisibleColumns;
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }

        /// <summary>
        /// Holds the caller's table by reference, so rows changed through this property change that
        /// same table object.
        /// </summary>
        public DataTable DataTableForExport
        {
            get
            {
                return _DataTableForExport;
            }
            set
            {
                _DataTableForExport = value;
            }
        }

        public ExportTypeENUM ExportType
        {
            get
            {
                return _ExportType;
            }
        }

        public string ExportFilePathAndName
        {
            get
            {
                return _ExportFilePathAndName;
            }
        }

        public bool ExportSelectedRecords
        {
            get
            {
                return _ExportSelectedRecords;
            }
        }
        public bool ExportVisibleColumns
        {
            get
            {
                return _ExportVisibleColumns;
            }
        }

       

        public bool AdddRelationHyperlins
        {
            get
            {
                return _AdddRelationHyperlins;
            }
            set
            {
                _AdddRelationHyperlins = value;
            }
        }

    }
  
}
