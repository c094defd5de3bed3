/*
 * Event data holding an ID string and an OK-clicked flag, both set once in the constructor and
 * readable only through getters.
 */
using System;

namespace JaldaDor
{
    public class GetCurrenciesIDEventArgs : EventArgs
    {

        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// ID is stored as given, null included, since nothing checks it.
        /// </summary>
        public GetCurrenciesIDEventArgs(string ID, bool OKClicked)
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
