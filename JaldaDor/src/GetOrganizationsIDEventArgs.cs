/*
 * Event payload, with its handler delegate, that carries an ID string and a flag for whether OK
 * was clicked; both values are set once in the constructor and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetOrganizationsIDEventHandler(object sender, GetOrganizationsIDEventArgs e);
    public class GetOrganizationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetOrganizationsIDEventArgs(string ID,bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }
        /// <summary>
        /// Returns the ID exactly as passed in, null included.
        /// </summary>
        public string IDValue
        {
            get
            {
                return this._ID;
            }
        }
        public bool OKClicked
        {
            get
            {
                return this._OKClicked;
            }
        }
    }
}
