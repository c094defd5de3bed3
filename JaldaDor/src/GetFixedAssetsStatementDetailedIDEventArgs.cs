/*
 * Carries an ID string and an OK-click flag from a sender to handlers with the matching delegate
 * signature; both values are fixed in the constructor and only read afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetFixedAssetsStatementDetailedIDEventHandler(object sender, GetFixedAssetsStatementDetailedIDEventArgs e);
    public class GetFixedAssetsStatementDetailedIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetFixedAssetsStatementDetailedIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID as stored, with no check, so it may be null or empty.
        /// </summary>
        public string IDValue {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
