/*
 * Event arguments holding a Cancel flag, set by the constructor and changeable later through the
 * public setter.
 */
using System;
namespace BralaDex {
    public class RaiseConnectDatabaseFromWOBEventArgs : EventArgs {
        private bool _Cancel;
        public RaiseConnectDatabaseFromWOBEventArgs(bool Cancel) {
            _Cancel = Cancel;
        }
        /// <summary>
        /// Any handler can overwrite the constructor's value, and later readers see the last value
        /// written.
        /// </summary>
        public bool Cancel {
            get { return _Cancel; }
            set { _Cancel = value; }
        }
    }
}
