/*
 * Carries a cell's text-box value with its position, table identifiers and two writable flags,
 * Cancel and FinishEditing. textBoxValue also has a setter, so a handler can replace the text on
 * the shared instance. The position and identifiers are fixed at construction.
 */
using System;

namespace VELVETRO
{
    public class TextBoxButtonEventArgs : EventArgs
    {
        private bool _cancel;
        private bool _FinishEditing;
        private string _textBoxValue;
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;
      
        /// <summary>
        /// textBoxValue is the second parameter and FinishEditing the sixth, after ColumnName.
        /// Cancel and FinishEditing are both bool, so swapped arguments compile without error.
        /// </summary>
        public TextBoxButtonEventArgs(

            bool Cancel,
            string textBoxValue,

            int RowIndex,
            int ColumnIndex,
            string ColumnName,
            bool FinishEditing,
            int WizardID,
            int WizardTableID
            )
        {
            _cancel = Cancel;
            _FinishEditing = FinishEditing;
            _textBoxValue = textBoxValue;

            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
           
        }

        public int RowIndex
        {
            get
            {
                return _rowIndex;
            }
        }

        /// <summary>
        /// Independent of Cancel, so both can be set together.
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
        /// Null or empty text is stored unchanged. The property keeps the lower-case spelling of
        /// its parameter.
        /// </summary>
        public string textBoxValue
        {
            get
            {
                return _textBoxValue;
            }
            set
            {
                _textBoxValue = value;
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
