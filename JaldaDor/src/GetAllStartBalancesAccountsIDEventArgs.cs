/*
 * Carries an ID string and an OK-clicked flag to event handlers; both are set once in the
 * constructor and only read afterward.
 */
using System;

namespace JaldaDor
{
    public delegate void GetAllStartBalancesAccountsIDEventHandler(object sender, GetAllStartBalancesAccountsIDEventArgs e);
    public class GetAllStartBalancesAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetAllStartBalancesAccountsIDEventArgs(string ID,bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID argument unchanged, null included.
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
