/*
 * Carries the state for an insert that has not yet been applied. Cancel, AddChild and Duplicate
 * are writable flags a handler can change on the shared instance. The row index, column index,
 * column name, WizardID and WizardTableID are fixed at construction. The class has the same
 * members as AfterInsertArgs plus Cancel.
 */
using System;

namespace VELVETRO
{
    public class BeforeInsertArgs : EventArgs
    {
        private bool _cancel;
        private bool _AddChild;
        private bool _Duplicate;
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;

        /// <summary>
        /// Duplicate is the last parameter although its field is declared third. RowIndex follows
        /// AddChild directly, so positional callers must follow this list rather than the field
        /// order.
        /// </summary>
        public BeforeInsertArgs(
            bool Cancel,
            bool AddChild,
        
            int RowIndex,
            int ColumnIndex,
            string ColumnName,
            int WizardID,
            int WizardTableID,
            bool Duplicate)
        {
            _cancel = Cancel;
            _AddChild = AddChild;

            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _Duplicate = Duplicate;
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
        /// A change here stays on this instance only, since AfterInsertArgs is a separate object
        /// with its own AddChild field.
        /// </summary>
        public bool AddChild
        {
            get
            {
                return _AddChild;
            }
            set
            {
                _AddChild = value;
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

        public bool Duplicate
        {
            get
            {
                return _Duplicate;
            }
            set
            {
                _Duplicate = value;
            }
        }
    }
}
