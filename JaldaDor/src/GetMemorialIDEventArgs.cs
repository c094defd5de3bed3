/*
 * Defines an event delegate and its argument type, which carries an ID string and an OK-clicked
 * flag; both are set once by the constructor and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetMemorialIDEventHandler(object sender, GetMemorialIDEventArgs e);
    public class GetMemorialIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetMemorialIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        {
            get
            {
                return this._ID;
            }
        }

        /// <summary>
        /// Tells handlers whether OK was clicked, so they can tell when to use IDValue.
        /// </summary>
        public bool OKClicked
        {
            get
            {
                return this._OKClicked;
            }
        }
    }
}
