/*
 * Packages a manufacturer ID string and an OK-clicked flag as event data; both are set once by the
 * constructor and only read afterwards.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public class GetManufacturersIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Stores both arguments exactly as given.
        /// </summary>
        public GetManufacturersIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
