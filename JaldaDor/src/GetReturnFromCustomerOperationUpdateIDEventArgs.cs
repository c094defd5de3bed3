/*
 * Carries an ID, an OK-clicked flag and an integer update action from whatever raises the event to
 * its handlers; the values are set once at construction and exposed read-only.
 */
using System;

namespace JaldaDor
{
    /// <summary>
    /// Handlers receive the raising object and an instance of the class below.
    /// </summary>
    public delegate void GetReturnFromCustomerOperationUpdateIDEventHandler(object sender, GetReturnFromCustomerOperationUpdateIDEventArgs e);
    public class GetReturnFromCustomerOperationUpdateIDEventArgs : EventArgs
    {
        #region Member Variables
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;
        #endregion

        #region Constructors
        /// <summary>
        /// Arguments come in the order action, ID, flag, which differs from the field order.
        /// </summary>
        public GetReturnFromCustomerOperationUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the ID exactly as passed in, including null.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }

        public int UpdateAction
        {
            get { return _UpdateAction; }
        }
        #endregion
    }
}
