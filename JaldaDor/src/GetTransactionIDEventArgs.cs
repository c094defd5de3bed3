/*
 * Carries a transaction ID string and an OK-clicked flag from the code raising the event to its
 * handlers; both are set once in the constructor and then only read.
 */
using System;

namespace JaldaDor
{
    public delegate void GetTransactionIDEventHandler(object sender, GetTransactionIDEventArgs e);
    public class GetTransactionIDEventArgs : EventArgs    
    {
        private string _ID;
        private bool _OKClicked;
        public GetTransactionIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed in, null included, whatever the OK flag holds.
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
