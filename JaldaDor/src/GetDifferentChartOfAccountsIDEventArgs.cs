/*
 * Pairs an event-handler delegate with an argument object whose ID string and OKClicked flag are
 * set only in the constructor and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetDifferentChartOfAccountsIDEventHandler(object sender, GetDifferentChartOfAccountsIDEventArgs e);
    public class GetDifferentChartOfAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetDifferentChartOfAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID unchanged, null or empty included, since nothing checks it.
        /// </summary>
        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }
}
