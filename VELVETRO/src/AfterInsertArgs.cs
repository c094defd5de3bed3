/*
 * Defines two EventArgs payloads that carry a row index, column index, column name, WizardID and
 * WizardTableID. Both classes copy each constructor argument straight into a private field and
 * expose it through a property. No value is checked, so negative indexes or a null ColumnName are
 * stored unchanged. In AfterInsertArgs only AddChild and Duplicate have setters, so a handler
 * holding the instance can change those two flags while the position and table values stay fixed
 * after construction. AfterDeleteArgs has no setters at all.
 */
using System;

namespace VELVETRO
{
    public class AfterInsertArgs : EventArgs
    {
        private bool _AddChild;
       
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;
        private bool _Duplicate;

        /// <summary>
        /// AddChild comes first and Duplicate last, with the five position and table values between
        /// them in field order. Positional callers must keep that sequence, since the two bools at
        /// either end would still compile if swapped.
        /// </summary>
        public AfterInsertArgs(
            bool AddChild,
          int RowIndex,
           int ColumnIndex,
            string ColumnName,
            int WizardID,
            int WizardTableID,
             bool Duplicate
          )
        {
            _AddChild = AddChild;
           
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;
            _columnName = ColumnName;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _Duplicate = Duplicate;
        }

        /// <summary>
        /// Writable, unlike the position properties. A value set here by one handler is seen by
        /// anything else holding the same instance.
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

    /// <summary>
    /// Same position and table fields as AfterInsertArgs without the AddChild and Duplicate flags.
    /// Every property is read-only, so the instance cannot change after construction.
    /// </summary>
    public class AfterDeleteArgs : EventArgs
    {
  
        private int _rowIndex;
        private int _columnIndex;
        private string _columnName;
        private int _WizardID;
        private int _WizardTableID;

        public AfterDeleteArgs(
          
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
