/*
 * Event data holding an ID string and an OK-clicked flag, both set once by the constructor and
 * then exposed read-only.
 */
using System;

namespace JaldaDor
{
    public class GetReturnToSupplierOperationsIDEventArgs : System.EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetReturnToSupplierOperationsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID exactly as passed, including null or empty values.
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
