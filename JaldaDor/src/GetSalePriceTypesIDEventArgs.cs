/*
 * Event data holding an ID string and an OK-clicked flag, both set once in the constructor and
 * readable only through get-only properties.
 */
using System;

namespace JaldaDor
{
    public class GetSalePriceTypesIDEventArgs : System.EventArgs
    {
        private String _ID;
        private bool _OKClicked;

        public GetSalePriceTypesIDEventArgs(String ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;

        }
        /// <summary>
        /// Returns the ID exactly as passed in, including null.
        /// </summary>
        public String IDValue
        {
            get
            {
                return (_ID);
            }
        }
        public bool OKClicked
        {
            get
            {
                return (_OKClicked);
            }
        }


    }
}
