/*
 * Carries a string ID and an OKClicked flag to handlers of the matching delegate; both values are
 * fixed at construction and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPurchasePlanIDEventHandler(object sender, GetPurchasePlanIDEventArgs e);
    public class GetPurchasePlanIDEventArgs : System.EventArgs
    {
        private String _ID;
        private bool _OKClicked;

        /// <summary>
        /// Arguments are stored unchecked, so IDValue may be null; nothing can change either value
        /// afterwards because neither property has a setter.
        /// </summary>
        public GetPurchasePlanIDEventArgs(String ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public String IDValue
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
