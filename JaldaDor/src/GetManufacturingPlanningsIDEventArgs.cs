/*
 * Event data holding an ID string and an OK-clicked flag, both set once by the constructor and
 * exposed read-only.
 */
using System;

namespace JaldaDor
{
    public class GetManufacturingPlanningsIDEventArgs : EventArgs
    {
        private string _ID;

        private bool _OKClicked;

        /// <summary>
        /// The ID is stored exactly as passed, null included.
        /// </summary>
        public GetManufacturingPlanningsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        public string IDValue
        {
            get { return this._ID; }
        }

        public bool OKClicked
        {
            get { return this._OKClicked; }
        }
    }
}
