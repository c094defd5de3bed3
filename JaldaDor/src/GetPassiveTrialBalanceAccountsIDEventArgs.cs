using System;

namespace JaldaDor
{
    public delegate void GetPassiveTrialBalanceAccountsIDEventHandler(object sender, GetPassiveTrialBalanceAccountsIDEventArgs e);
    /// <summary>
    /// This class is used to simplify usage of EventArgs for
    /// OKClick event of Passive Trial Balance info selection
    /// </summary>
    public class GetPassiveTrialBalanceAccountsIDEventArgs : EventArgs
    {
        #region Class members
        // Internal member to store ID
        private string _ID;

        // Member to check if OKClick has been triggered
        // instead of "Cancel" or "Close" button click
        private bool _OKClicked;
        #endregion //Class members

        #region Class constructor
        /// <summary>
        /// Both values are fixed at construction and have no setters, so every handler of one event
        /// sees the same ID and OK state. The ID is stored as given, with no null or empty check.
        /// </summary>
        public GetPassiveTrialBalanceAccountsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }
        #endregion //Class constructor

        #region Public properties
        /// <summary>
        /// Public property to access the ID value
        /// </summary>
        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Public property to detect if "OK" button 
        /// has been clicked or not
        /// </summary>
        public bool OKClicked
        {
            // When this is false the dialog was cancelled or closed, so IDValue should not be used
            // as a selection.
            get
            {
                return _OKClicked;
            }
        }
        #endregion //Public properties
    }
}
