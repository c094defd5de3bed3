/*
 * Carries an ID, an OK-clicked flag and an integer action code to handlers of the matching
 * delegate, with all three set once in the constructor and readable only through getters.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBankTransfersUpdateIDEventHandler(object sender, GetBankTransfersUpdateIDEventArgs e);
    public class GetBankTransfersUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        public string IDValue
        {
            get { return _ID; }
        }

        private bool _OKClicked;
        public bool OKClicked
        {
            get { return _OKClicked; }
        }

        /// <summary>
        /// Any int is accepted without a range check, so handlers see exactly what the raiser
        /// passed.
        /// </summary>
        private int _UpdateAction;
        public int UpdateAction
        {
            get { return _UpdateAction; }
        }

        /// <summary>
        /// Initializes the necessary objects for this class.
        /// </summary>
        public GetBankTransfersUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
    }
}
