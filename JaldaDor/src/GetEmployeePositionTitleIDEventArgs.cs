/*
 * Carries an ID string and an OK-clicked flag from an event raiser to its handlers; the
 * constructor sets both, and they can only be read afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetEmployeePositionTitleIDEventHandler(object sender, GetEmployeePositionTitleIDEventArgs e);
    public class GetEmployeePositionTitleIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetEmployeePositionTitleIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        /// <summary>
        /// Returns the ID exactly as passed in, including null.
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
