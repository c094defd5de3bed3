/*
 * Carries an ID string and an OK flag to handlers of the matching delegate; the constructor sets
 * both once and the properties only read them.
 */
using System;

namespace JaldaDor
{
    public delegate void GetDebitorCreditorGroupIDEventHandler(object sender, GetDebitorCreditorGroupIDEventArgs e);
    public class GetDebitorCreditorGroupIDEventArgs : System.EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Stores both arguments without checks, so a null ID is returned unchanged by IDValue.
        /// </summary>
        public GetDebitorCreditorGroupIDEventArgs(string ID, bool OKClicked)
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
