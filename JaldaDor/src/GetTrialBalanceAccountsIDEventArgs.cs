/*
 * Bundles an ID string and an OK flag as event data for the delegate declared here; both are set
 * once and only read afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetTrialBalanceAccountsIDEventHandler(object sender, GetTrialBalanceAccountsIDEventArgs e);
    public class GetTrialBalanceAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// ID is stored unchecked, so a null reaches IDValue unchanged.
        /// </summary>
        public GetTrialBalanceAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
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
