/*
 * Pairs an ID string with an OK-clicked flag for event handlers; both are set once in the
 * constructor and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetAccountStatementIDEventHandler(object sender, GetAccountStatementIDEventArgs e);
    public class GetAccountStatementIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// No validation here, so a null or empty ID is stored as given.
        /// </summary>
        public GetAccountStatementIDEventArgs(string ID, bool OKClicked)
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
