/*
 * Carries an ID string and whether OK was clicked to event handlers, with a delegate for handlers
 * that receive it.
 */
using System;
using OA_BusinessObject;

namespace JaldaDor
{
    public delegate void GetDocumentsIDEventHandler(object sender, GetDocumentsIDEventArgs e);
    public class GetDocumentsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Both values are set only here and exposed read-only, so handlers cannot change them.
        /// </summary>
        public GetDocumentsIDEventArgs(string ID, bool OKClicked)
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
