/*
 * Carries an ID string and an OK-clicked flag from the code that raises the event to its handlers;
 * both are set once in the constructor and only read afterward.
 */
using System;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    public delegate void GetSalaryAccountsIDEventHandler(object sender, GetSalaryAccountsIDEventArgs e);
    public class GetSalaryAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetSalaryAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed in, with no check for null or empty.
        /// </summary>
        public string IDValue { get { return _ID; } }
        public bool OKClicked {get {return _OKClicked;}}
    }
}
