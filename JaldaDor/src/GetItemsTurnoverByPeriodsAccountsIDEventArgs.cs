/*
 * Passes an identifier string and an OK-clicked flag from an event raiser to its handlers, through
 * a matching delegate.
 */
using System;

namespace JaldaDor
{
    public delegate void GetItemsTurnoverByPeriodsAccountsIDEventHandler(object sender, GetItemsTurnoverByPeriodsAccountsIDEventArgs e);
    public class GetItemsTurnoverByPeriodsAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Both values are set only here, because the properties have no setters.
        /// </summary>
        public GetItemsTurnoverByPeriodsAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed in, which may be null or empty.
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
