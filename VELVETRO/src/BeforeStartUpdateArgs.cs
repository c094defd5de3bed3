/*
 * Describes a cell edit: its position, old and new values as strings, a tag value, table
 * identifiers, and two writable flags, Cancel and FinishEditing. NewValue and TagValue have
 * setters while OldValue does not. A handler can therefore replace the new value carried on the
 * instance but cannot alter the recorded old one.
 */
using System;

namespace VELVETRO
{
    public class BeforeStartUpdateArgs : EventArgs
    {
        private bool _cancel;
        private bool _FinishEditing;
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private string _OldValue;
        private string _NewValue;
        private string _TagValue;
        private int _WizardID;
        private int _WizardTableID;

        /// <summary>
        /// FinishEditing is passed after the two values, although its field is assigned second.
        /// OldValue and NewValue are adjacent strings, so swapping them at a call site compiles
        /// without error.
        /// </summary>
        public BeforeStartUpdateArgs(
            bool Cancel,
            
            int RowIndex,
            int ColumnIndex,
            string ColumnName,
            
            string OldValue, 
            string NewValue,

            bool FinishEditing,
            string TagValue,
            int WizardID,
            int WizardTableID
            )
        {
            _cancel = Cancel;
            _FinishEditing = FinishEditing;

            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            
            _OldValue = OldValue;
            _NewValue = NewValue;
            _TagValue = TagValue;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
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
        /// Independent of Cancel, so both flags can be true at once.
        /// </summary>
        public bool FinishEditing
        {
            get
            {
                return _FinishEditing;
            }
            set
            {
                _FinishEditing = value;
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

        public string OldValue
        {
            get
            {
                return _OldValue;
            }
        }

        /// <summary>
        /// A null or empty string is stored like any other, and nothing in this class compares it
        /// with OldValue.
        /// </summary>
        public string NewValue
        {
            get
            {
                return _NewValue;
            }
            set
            {
                _NewValue = value;
            }
        }

        public string TagValue
        {
            get
            {
                return _TagValue;
            }
            set
            {
                _TagValue = value;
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


    }
}
