/*
 * Event data holding an ID string and an OK-clicked flag, both set once in the constructor and
 * exposed read-only.
 */
using System;

namespace MelroRo
{
    public class GetLogIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetLogIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        /// <summary>
        /// Returns the ID exactly as passed in; the constructor does not reject null.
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
