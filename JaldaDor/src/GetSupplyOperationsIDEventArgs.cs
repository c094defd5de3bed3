/*
 * Bundles an ID string and an OKClicked flag as event data for GetSupplyOperationsIDEventHandler
 * subscribers; the constructor sets both once and they are read-only afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSupplyOperationsIDEventHandler(object sender, GetSupplyOperationsIDEventArgs e);
    public class GetSupplyOperationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetSupplyOperationsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID passed to the constructor unchanged, including null.
        /// </summary>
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
