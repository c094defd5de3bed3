/*
 * Holds row index, grid row index, column index and name, an IsDoubleClick flag, a key character
 * held as a string, and WizardID and WizardTableID. All of these are read-only, and Cancel is the
 * only writable member.
 */
using System;

namespace VELVETRO
{
    public class BeforeUpdateArgs : EventArgs
    {
        private bool _cancel;
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private bool _IsDoubleClick;
        private int _WizardID;
        private int _WizardTableID;  
        /// <summary>
        /// Stored separately from the row index. The two are separate constructor arguments, and
        /// nothing in this class relates one to the other.
        /// </summary>
        private int _GridRowIndex;
        /// <summary>
        /// Held as a string rather than a char, so it may be null, empty or several characters
        /// long.
        /// </summary>
        private string _KeyChar;

        /// <summary>
        /// GridRowIndex is passed right after ColumnName and before IsDoubleClick, so positional
        /// callers must keep that order rather than the field order.
        /// </summary>
        public BeforeUpdateArgs(
            bool Cancel,
            int RowIndex,
            int ColumnIndex,
            string ColumnName,
            int GridRowIndex,
            bool IsDoubleClick,
            int WizardID,
            int WizardTableID,
            string KeyChar
            )
        {
            _cancel = Cancel;
            _rowIndex = RowIndex ;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _GridRowIndex = GridRowIndex;
            _IsDoubleClick = IsDoubleClick;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _KeyChar = KeyChar;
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

        public int GridRowIndex
        {
            get
            {
                return _GridRowIndex;
            }
        }

        public bool IsDoubleClick
        {
            get
            {
                return _IsDoubleClick;
            }
        }

        public string ColumnName
        {
            get
            {
                return _columnName;
            }
        }

        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }

        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }

        public string KeyChar
        {
            get
            {
                return _KeyChar;
            }
        }
    }
}
