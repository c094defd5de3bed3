/*
 * Carries an ID string and an OK-clicked flag to handlers of the delegate declared here, both
 * fixed when the arguments are built.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSalaryResultsIDEventHandler(object sender, GetSalaryResultsIDEventArgs e);
    public class GetSalaryResultsIDEventArgs : System.EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetSalaryResultsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as the constructor got it, so it can be null.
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
