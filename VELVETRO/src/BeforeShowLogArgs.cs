/*
 * Carries a cell position (row index, column index and column name), a table name and
 * AutoIncrementFieldIndex, plus a writable Cancel flag. The position values are read-only.
 * TableName and AutoIncrementFieldIndex have setters, so a handler can change them on the instance
 * it receives.
 */
using System;

namespace VELVETRO
{
    public class BeforeShowLogArgs : EventArgs
    {
        private bool _cancel;
        
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
                      
        /// <summary>
        /// An int like the other indexes, with no check that it is non-negative or within any
        /// range.
        /// </summary>
        private int _AutoIncrementFieldIndex;
        private string _TableName;

        /// <summary>
        /// TableName comes before AutoIncrementFieldIndex in the parameters, although the fields
        /// are declared the other way round. Positional callers must follow this parameter order.
        /// </summary>
        public BeforeShowLogArgs(bool Cancel,   
            int RowIndex,
            int ColumnIndex,
            string ColumnName,
           
            string TableName,
            int AutoIncrementFieldIndex)
        {
            _cancel = Cancel;
          
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
          
            _AutoIncrementFieldIndex = AutoIncrementFieldIndex;
            _TableName = TableName;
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

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return _columnIndex;
            }
        }

        public string ColumnName
        {
            get
            {
                return _columnName;
            }
        }

        public int AutoIncrementFieldIndex
        {
            get
            {
                return _AutoIncrementFieldIndex;
            }
            set
            {
                _AutoIncrementFieldIndex = value;
            }
        }

        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }
    }
}
