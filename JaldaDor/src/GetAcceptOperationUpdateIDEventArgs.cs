/*
 * Carries an integer update action, an ID string and an OK-clicked flag to event handlers; each is
 * set once in the constructor and can only be read afterwards.
 */
using System;


namespace JaldaDor
{
    public class GetAcceptOperationUpdateIDEventArgs : EventArgs
    {
        #region Members

        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        #endregion

        #region Ctor
        /// <summary>
        /// Arguments come action first, then ID, then flag, unlike the field order.
        /// </summary>
        public GetAcceptOperationUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the stored ID unchanged, including null if null was passed in.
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

        public int UpdateAction
        {
            get
            {
                return _UpdateAction;
            }
        }
        #endregion
    }
}
