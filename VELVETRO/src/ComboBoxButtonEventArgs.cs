/*
 * Defines three payloads built around cell editor controls. ComboBoxButtonEventArgs passes a
 * reference to a WinForms ComboBox along with the cell position and table identifiers, all
 * read-only. ComboButtonButtonEventArgs passes a TextBox reference with the position, a grid row
 * index, a writable TagValue and writable Cancel and Finish flags. ComboButtonListNeededEventArgs
 * carries the current text, a DataTable list and a writable ForceToChooseFromComboList flag. The
 * control and DataTable properties return the objects themselves, so a handler can change their
 * contents even where the properties have no setters.
 */
using System;

namespace VELVETRO
{
    public class ComboBoxButtonEventArgs : EventArgs
    {
        private int _rowIndex;
        private int _columnIndex;
        /// <summary>
        /// Holds the control itself, not a copy. Changing its items or text through CellComboBox
        /// changes that same ComboBox object.
        /// </summary>
        private System.Windows.Forms.ComboBox _CellComboBox;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;

        /// <summary>
        /// CellComboBox is the fourth parameter, after ColumnName, although its field is declared
        /// third. A null control is accepted and stored.
        /// </summary>
        public ComboBoxButtonEventArgs(
            int RowIndex,
            int ColumnIndex,
            string ColumnName,          
            System.Windows.Forms.ComboBox CellComboBox,
            int WizardID,
            int WizardTableID)
        {
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _CellComboBox = CellComboBox;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
        }

        public System.Windows.Forms.ComboBox CellComboBox
        {
            get
            {
                return _CellComboBox;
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

    }

    public class ComboButtonButtonEventArgs : EventArgs
    {
        private int _rowIndex;
        private int _columnIndex;
        private System.Windows.Forms.TextBox _CellTextBox;
        private string _columnName;
        private string _TagValue;
        private bool _Cancel;
        private bool _Finish;
        /// <summary>
        /// A separate index from the row index, supplied by the caller. Nothing in this class ties
        /// the two together.
        /// </summary>
        private int _GridRowIndex;
        private int _WizardID;
        private int _WizardTableID;

        /// <summary>
        /// The parameters _Cancel and _Finish have the same names as the fields, so the body must
        /// write this._Cancel and this._Finish. Without the this. prefix, each parameter would be
        /// assigned to itself and the fields would keep their default false.
        /// </summary>
        public ComboButtonButtonEventArgs(
            int RowIndex,
            int ColumnIndex,
            string ColumnName,
            System.Windows.Forms.TextBox CellTextBox,         
            string TagValue,
            bool _Cancel,
            bool _Finish,
            
             int GridRowIndex,
             int WizardID,
            int WizardTableID)
        {
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _CellTextBox = CellTextBox;

            _TagValue = TagValue;
            this._Cancel = _Cancel;
            this._Finish = _Finish;

            _GridRowIndex = GridRowIndex;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;

        }

        public System.Windows.Forms.TextBox CellTextBox
        {
            get
            {
                return _CellTextBox;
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

        /// <summary>
        /// Writable, unlike the position values and the TextBox reference. Null is stored as given.
        /// </summary>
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

        public bool Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
            }
        }

        /// <summary>
        /// Independent of Cancel, so a handler can set either or both, and both live on this same
        /// instance.
        /// </summary>
        public bool Finish
        {
            get
            {
                return _Finish;
            }
            set
            {
                _Finish = value;
            }
        }

        public int GridRowIndex
        {
            get
            {
                return _GridRowIndex;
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

    public class ComboButtonListNeededEventArgs : EventArgs
    {
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;

        /// <summary>
        /// ComboTextboxValue, ComboList and ForceToChooseFromComboList are assigned to fields
        /// declared further down, beside their properties. Where a field appears in the class body
        /// does not matter, since all fields exist before the constructor body runs.
        /// </summary>
        public ComboButtonListNeededEventArgs(
            int RowIndex,
            int ColumnIndex,
            string ColumnName,           
            string ComboTextboxValue,
            System.Data.DataTable ComboList,
            bool ForceToChooseFromComboList,
            int WizardID,
            int WizardTableID)
        {
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _ComboTextboxValue = ComboTextboxValue;
            _ComboList = ComboList;
            _ForceToChooseFromComboList = ForceToChooseFromComboList;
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

        private string _ComboTextboxValue;
        public string ComboTextboxValue
        {
            get
            {
                return _ComboTextboxValue;
            }
        }
        
        /// <summary>
        /// The property is read-only, but it returns the caller's DataTable itself. A handler can
        /// add or remove rows without replacing the table, and a null table is stored as given.
        /// </summary>
        private System.Data.DataTable _ComboList;
        public System.Data.DataTable ComboList
        {
            get
            {
                return _ComboList;
            }
        }

        /// <summary>
        /// The only writable member of this class.
        /// </summary>
        private bool _ForceToChooseFromComboList;
        public bool ForceToChooseFromComboList
        {
            get
            {
                return _ForceToChooseFromComboList;
            }
            set
            {
                _ForceToChooseFromComboList = value;
            }
        }
        private int _WizardID;
        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }
        private int _WizardTableID;
        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }

    }
}
