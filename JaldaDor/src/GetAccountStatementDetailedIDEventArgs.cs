/*
 * Event data holding an ID string and an OK-clicked flag, both fixed at construction and readable
 * but never changed afterward.
 */
using System;

namespace JaldaDor
{
    public class GetAccountStatementDetailedIDEventArgs : EventArgs
    {
        private string _ID;
        private Boolean _OKClicked;

        public GetAccountStatementDetailedIDEventArgs( string ID, Boolean OKClicked)
        {
            _ID             = ID;
            _OKClicked      = OKClicked;

        }

        /// <summary>
        /// Returns the constructor's ID argument as given, including null.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }
        public Boolean OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
