using System;

namespace JaldaDor {

    public delegate void GetAccountsIDEventHandler(object sender, GetAccountsIDEventArgs e);
    /// <summary>
    /// Event data whose two values are set only in the constructor and exposed through get-only
    /// properties, so handlers cannot change them.
    /// </summary>
    public class GetAccountsIDEventArgs : EventArgs {
        private string _ID;
        private bool _OKClicked;

        public GetAccountsIDEventArgs(string ID, bool OKClicked) {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed to the constructor, null included.
        /// </summary>
        public string IDValue {
            get { return _ID; }
        }

        public bool OKClicked {
            get { return _OKClicked; }
        }
    }
}
