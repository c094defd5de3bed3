/*
 * Wraps a single DataTable reference in a read-write pDatatable property. It holds the same table
 * object passed to the constructor, not a copy.
 */
using System;
using System.Data;

namespace VELVETRO
{
    public class AfterMoveRowArgs : EventArgs
    {
        private DataTable _Datatable;

        public AfterMoveRowArgs(DataTable pDatatable)
        {
            _Datatable = pDatatable;
        }

        public DataTable pDatatable
        {
            get
            {
                return _Datatable;
            }
            set
            {
                _Datatable = value;
            }
        }
    }
}
