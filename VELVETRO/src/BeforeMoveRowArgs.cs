/*
 * Describes a row move by source and destination index, both read-only. A writable Cancel flag is
 * the only value a handler can change. The indexes are not checked, so equal, negative or
 * out-of-range values are stored as given.
 */
using System;

namespace VELVETRO
{
    public class BeforeMoveRowArgs : EventArgs
    {
        private bool _cancel;
        private int _SourceRowIndex;
        private int _DestinationRowIndex;

        
        public BeforeMoveRowArgs(
            bool Cancel,
            int SourceRowIndex,
            int DestinationRowIndex
            )
        {
            _cancel = Cancel;
            _SourceRowIndex = SourceRowIndex;
            _DestinationRowIndex = DestinationRowIndex;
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

        public int SourceRowIndex
        {
            get
            {
                return _SourceRowIndex;
            }
        }

        public int DestinationRowIndex
        {
            get
            {
                return _DestinationRowIndex;
            }
        }
    }
}
