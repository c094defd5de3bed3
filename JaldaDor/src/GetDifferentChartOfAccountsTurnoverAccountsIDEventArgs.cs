/*
 * Carries an ID string and an OK-clicked flag from an event sender to handlers of the matching
 * delegate; both are fixed in the constructor and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetDifferentChartOfAccountsTurnoverAccountsIDEventHandler(object sender, GetDifferentChartOfAccountsTurnoverAccountsIDEventArgs e);
    public class GetDifferentChartOfAccountsTurnoverAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
      
        public GetDifferentChartOfAccountsTurnoverAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID unchanged, including null.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }
        
        public bool OKClicked
        {
            get {
                return _OKClicked;
            }
        }
    }
}
