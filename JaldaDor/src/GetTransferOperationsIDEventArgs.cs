/*
 * Packages an ID string and an OK-clicked flag for handlers of the delegate declared below; both
 * values are set once at construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public delegate void GetTransferOperationsIDEventHandler(object sender, GetTransferOperationsIDEventArgs e);
    public class GetTransferOperationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Stores both arguments as given, without checks, so a null ID reaches IDValue unchanged.
        /// </summary>
        public GetTransferOperationsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
