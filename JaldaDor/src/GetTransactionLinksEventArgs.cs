/*
 * Event data that passes handlers two flags, whether OK was clicked and whether anything is dirty,
 * both set once by the constructor.
 */
using System;

namespace JaldaDor
{
    public delegate void GetTransactionLinksEventHandler(object sender, GetTransactionLinksEventArgs e);
    public class GetTransactionLinksEventArgs : EventArgs
    {
        private bool _OKClicked;
        private bool _IsDirty;

        public GetTransactionLinksEventArgs(bool OKClicked, bool IsDirty)
        {
            _OKClicked = OKClicked;
            _IsDirty = IsDirty;
        }

        /// <summary>
        /// Both properties are read-only, so handlers cannot change the flags.
        /// </summary>
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
        public bool IsDirty
        {
            get { return _IsDirty; }
        }
    }
}
