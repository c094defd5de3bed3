/*
 * Carries a writable Cancel flag and a writable DataTable reference named Statistics. A handler
 * can set Cancel, edit the table's rows or assign a different table, and each change lands on the
 * one instance passed around.
 */
using System;
using System.Data;

namespace VELVETRO
{
    public class BeforeFillStatisticsArgs : EventArgs
    {
        private bool _cancel;      
        private DataTable _Statistics;

        public BeforeFillStatisticsArgs(bool Cancel,
           DataTable Statistics)
        {
            _cancel = Cancel;
                  
            _Statistics = Statistics;
           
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

        public DataTable Statistics
        {
            get
            {
                return _Statistics;
            }
            set
            {
                _Statistics = value;
            }
        }


    }
}
