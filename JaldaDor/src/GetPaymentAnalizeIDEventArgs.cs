/*
 * Carries an ID string and an OKClicked flag to handlers of the delegate declared below; both are
 * set in the constructor and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPaymentAnalizeIDEventHandler(object sender, GetPaymentAnalizeIDEventArgs e);
    public class GetPaymentAnalizeIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetPaymentAnalizeIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID argument unchanged, null included.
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
