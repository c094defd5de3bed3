/*
 * Holds one integer ID for handlers of this delegate's event; the value is set only in the
 * constructor and read-only afterwards.
 */
using System;
namespace JaldaDor
{
    public delegate void AfterRestoreLogEventHandler(object sender, AfterRestoreLogArgs e);
    public class AfterRestoreLogArgs : EventArgs
    {
        private int _IDValue;

        public AfterRestoreLogArgs(int IDValue)
        {
            _IDValue = IDValue;
        }

        public int IDValue
        {
            get { return _IDValue; }
        }
    }
}
