/*
 * Defines event data and a matching handler delegate that pass a string ID and an OK flag to
 * subscribers; both values are set once in the constructor and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetItemChangeOfResponsiblePersonIDEventHandler(object sender, GetItemChangeOfResponsiblePersonIDEventArgs e);
    public class GetItemChangeOfResponsiblePersonIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        /// <summary>
        /// Nothing is validated here, so a null or empty ID is stored as given; handlers should
        /// check OKClicked and IDValue themselves.
        /// </summary>
        public GetItemChangeOfResponsiblePersonIDEventArgs(string ID, bool OKClicked)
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
