/*
 * Event data holding one cancel flag, set by the constructor and still readable and writable
 * afterward through Cancel.
 */
using System;
namespace BralaDex
{
    public class RaiseConnectDatabaseEventArgs : EventArgs
    {
        private bool _Cancel;

        public RaiseConnectDatabaseEventArgs(bool Cancel)
        {
            _Cancel = Cancel;
        }

        /// <summary>
        /// Whoever reads the flag after raising the event sees any change a handler made here.
        /// </summary>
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
    }
}
