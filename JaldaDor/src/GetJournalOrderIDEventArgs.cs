/*
 * Carries an ID string and an OK-clicked flag to handlers of the delegate; both values are fixed
 * at construction and only readable afterward.
 */
using System;

namespace JaldaDor
{
    public delegate void GetJournalOrderIDEventHandler(object sender, GetJournalOrderIDEventArgs e);
    public class GetJournalOrderIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Stores both arguments unchanged, so a null ID stays null.
        /// </summary>
        public GetJournalOrderIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        { get { return _ID; } }

        public bool OKClicked
        { get { return _OKClicked; } }
    }
}
