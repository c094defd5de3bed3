/*
 * Passes an ID string and an OKClicked flag from the event's raiser to its handlers. Both values
 * are set once in the constructor and afterwards can only be read.
 */
using System;
using VELVETRO;

namespace JaldaDor
{
    public delegate void GetDualEntriesIDEventHandler(object sender, GetDualEntriesIDEventArgs e);
    public class GetDualEntriesIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetDualEntriesIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed in, which may be null.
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
