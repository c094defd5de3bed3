/*
 * Carries an ID string and an OK-clicked flag to subscribers of a matching handler delegate; both
 * values are set once in the constructor and only readable afterward.
 */
using System;

namespace JaldaDor
{
    public delegate void GetInventoryOperationsIDEventHandler(object sender, GetInventoryOperationsIDEventArgs e);
    public class GetInventoryOperationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetInventoryOperationsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        /// <summary>
        /// Returns the constructor's ID as passed, null included.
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
