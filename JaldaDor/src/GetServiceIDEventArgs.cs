/*
 * Carries an ID string and an OK-clicked flag to GetServiceIDEventHandler subscribers, both fixed
 * at construction and read-only afterward.
 */
using System;

namespace JaldaDor
{
    public delegate void GetServiceIDEventHandler(object sender, GetServiceIDEventArgs e);
    public class GetServiceIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// ID is stored unchecked, so null reaches IDValue unchanged.
        /// </summary>
        public GetServiceIDEventArgs(string ID, bool OKClicked)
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
