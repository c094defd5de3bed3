using System;

namespace JaldaDor
{
    /// <summary>
    /// Immutable event payload: both values are fixed in the constructor and exposed read-only, so
    /// handlers cannot alter what the raiser passed.
    /// </summary>
    public class GetStartBalancesAccountsIDEventArgs : EventArgs
    {
        private string _ID = "";
        private bool _OKClicked = false;

        public GetStartBalancesAccountsIDEventArgs(string ID, bool OKClicked)
        {
            // Null is stored as given; the empty-string initializer only applies if the
            // constructor is bypassed.
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        ///<summary>
        ///Returns the id of the newly enter start balances account
        /// </summary> 
        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// When user clicked OK then true
        /// </summary>
        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }
}
