/*
 * Bundles an ID string and an OK-clicked flag for handlers of the delegate declared below; the
 * constructor sets both, and they are exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetProfitAndLossIDEventHandler(object sender, GetProfitAndLossIDEventArgs e);
    public class GetProfitAndLossIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetProfitAndLossIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed to the constructor, including null.
        /// </summary>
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
