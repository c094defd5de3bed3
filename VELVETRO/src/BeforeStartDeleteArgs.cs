/*
 * Carries a writable Cancel flag, a read-only RowIndex, a writable array of row indexes and a
 * writable IsProgressStart flag. The array is held by reference, so element changes made through
 * RowsForDelete are shared with whoever built the object. Assigning a new array replaces it for
 * every holder of this instance.
 */
using System;

namespace VELVETRO
{
    public class BeforeStartDeleteArgs : EventArgs
    {
        private bool _cancel;        
        private int _rowIndex;
        /// <summary>
        /// Null and empty arrays are stored as given. RowIndex is kept separately and is not
        /// checked against the array's contents.
        /// </summary>
        private int[] _RowsForDelete;
        private bool _IsProgressStart;

        public BeforeStartDeleteArgs(
            bool Cancel,
            int RowIndex,
            int[] RowsForDelete,
            bool IsProgressStart)
        {
            _cancel = Cancel;

            _rowIndex = RowIndex;
            _RowsForDelete = RowsForDelete;
            _IsProgressStart = IsProgressStart;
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

        public int[] RowsForDelete
        {
            get
            {
                return _RowsForDelete;
            }
            set
            {
                _RowsForDelete = value;
            }
        }

        public bool IsProgressStart
        {
            get
            {
                return _IsProgressStart;
            }
            set
            {
                _IsProgressStart = value;
            }
        }
    }
}
