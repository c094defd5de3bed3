/*
 * Carries an ID string and an OK-clicked flag from an event's raiser to its handlers, both fixed
 * in the constructor and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSalaryReportListIDEventHandler(object sender, GetSalaryReportListIDEventArgs e);
    public class GetSalaryReportListIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetSalaryReportListIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed to the constructor, so it may be null.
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
