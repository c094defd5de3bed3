using System;

namespace JaldaDor
{
    public delegate void GetBalancesAccountsIDEventHandler(object sender, GetBalancesAccountsIDEventArgs e);
    /// <summary>
    /// Event data holding the selected balance account ID and the OK status.
    /// </summary>
    public class GetBalancesAccountsIDEventArgs: EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor and have no setters, so handlers receive a
        /// fixed snapshot of the selection. The ID is stored as passed, so it may be null or empty.
        /// </summary>
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Creates a new GetBalancesAccountsIDEventArgs instance.
        /// </summary>
        /// <param name="ID">The selected account ID.</param>
        /// <param name="OKClicked">Whether OK was clicked.</param>
        public GetBalancesAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Property to return the ID String.
        /// </summary>
        public string IDValue { get { return _ID; } }

        /// <summary>
        /// Property to return the OK STatus.
        /// </summary>
        public bool OKClicked { get { return _OKClicked; } }
    }
}
