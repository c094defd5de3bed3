/*
 * Carries one find-and-replace request as an EventArgs payload: a row and column index, the text
 * to find, its replacement, and two flags. The constructor sets every exposed value, and the
 * properties only read them back.
 */
using System;

namespace IxsaLor
{
    public class MacroFindReplaceArgs : EventArgs
    {
        private int     _rowIndex;
        private int     _columnIndex;

        private string  _FindWhat;
        private string  _ReplaceWith;
        private string  _Value;

        /// <summary>
        /// Without a modifier these fields are private, the same as the ones above.
        /// </summary>
        bool _ReplaceAll;
        bool _ContextSearch;

        /// <summary>
        /// Arguments are stored as given, with no checks, so null strings or negative indexes reach
        /// the handlers unchanged.
        /// </summary>
        public MacroFindReplaceArgs(int RowIndex, int ColumnIndex,
                        string FindWhat, string ReplaceWith, bool ReplaceAll, bool ContextSearch)
        {
            _rowIndex = RowIndex;
            _columnIndex = ColumnIndex;

            _FindWhat = FindWhat;
            _ReplaceWith = ReplaceWith;

            _ReplaceAll = ReplaceAll;
            _ContextSearch = ContextSearch;
        }

        public int RowIndex
        {
            get { return _rowIndex; }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }
        }

        public string FindWhat
        {
            get { return _FindWhat; }
        }

        public string ReplaceWith
        {
            get { return _ReplaceWith; }
        }

        public bool ReplaceAll
        {
            get { return _ReplaceAll; }
        }

        public bool ContextSearch
        {
            get { return _ContextSearch; }
        }
    }
}
