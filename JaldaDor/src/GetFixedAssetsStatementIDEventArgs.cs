/*
 * Event data for the delegate declared here, passing an ID string and an OK-clicked flag to
 * handlers; both are set once in the constructor and read-only afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetFixedAssetsStatementIDEventHandler(object sender, GetFixedAssetsStatementIDEventArgs e);
    public class GetFixedAssetsStatementIDEventArgs : EventArgs
    {
        string _ID;
        bool _OKClicked;

        /// <summary>
        /// The ID is stored exactly as given, with no null or empty check.
        /// </summary>
        public GetFixedAssetsStatementIDEventArgs(string ID , bool OKClicked)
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
