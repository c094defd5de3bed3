/*
 * Event data that carries an ID string and an OK-clicked flag, both set only in the constructor
 * and exposed through read-only properties.
 */
using System;

namespace JaldaDor
{
    public class GetManufacturingDesignsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetManufacturingDesignsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        /// <summary>
        /// Returns the ID exactly as passed in, with no null or empty check.
        /// </summary>
        public string IDValue
        {
            get
            {
                return _ID;
            }
        }
        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }
}
