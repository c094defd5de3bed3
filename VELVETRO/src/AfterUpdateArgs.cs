/*
 * Defines AfterUpdateArgs and AfterEscapeUpdateArgs. Both store the row index, column index,
 * column name, WizardID and WizardTableID given to the constructor without validation and expose
 * them read-only. AfterUpdateArgs adds TagValue, the one member in either class with a setter, so
 * a handler can replace it on the shared instance.
 */
using System;

namespace VELVETRO
{
    public class AfterUpdateArgs : EventArgs
    {
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;
        private string _TagValue;

        /// <summary>
        /// TagValue is the last parameter. The other five follow the field order, so positional
        /// callers must pass the row index before the column index and the WizardID before the
        /// WizardTableID.
        /// </summary>
        public AfterUpdateArgs(
            int RowIndex,
           int ColumnIndex,
           string ColumnName,
            int WizardID,
            int WizardTableID,
            string TagValue
          )
        {

            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _TagValue = TagValue;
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

        /// <summary>
        /// The only settable member in either class. Null or empty strings are stored as given.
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
    }

    /// <summary>
    /// Identical to AfterUpdateArgs without TagValue, so it carries no writable state at all.
    /// </summary>
    public class AfterEscapeUpdateArgs : EventArgs
    {
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;

        public AfterEscapeUpdateArgs(
            int RowIndex,
           int ColumnIndex,
          string ColumnName,
           int WizardID,
            int WizardTableID
          )
        {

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
}
