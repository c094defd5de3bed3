/*
 * Event data holding an ID string and an OK flag, both set once in the constructor and then only
 * readable.
 */
using System;

namespace MelroRo
{
    public class GetTaskMenuIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetTaskMenuIDEventArgs(string ID, bool OKClicked )
        {
            _ID = ID;
            _OKClicked = OKClicked;             // true when use clicks OK button on opening dialg
        }

        /// <summary>
        /// Returns the ID unchanged, so a null argument stays null.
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
