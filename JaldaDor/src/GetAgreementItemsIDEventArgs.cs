/*
 * Passes an ID string, and whether OK was clicked, from an event raiser to its handlers; both
 * values are fixed at construction and read-only afterward.
 */
using System;

namespace JaldaDor
{
    public delegate void GetAgreementItemsIDEventHandler(object sender, GetAgreementItemsIDEventArgs e);
    public class GetAgreementItemsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetAgreementItemsIDEventArgs(string ID, bool OKClicked) 
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as given, including null, since the constructor does no checks.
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
