/*
 * Carries an ID string and an OK-clicked flag from the event's raiser to its handlers, both fixed
 * at construction and readable only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetEmployeeAccruedsIDEventHandler(object sender, GetEmployeeAccruedsIDEventArgs e);
    public class GetEmployeeAccruedsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// There is no null check, so a null ID reaches IDValue unchanged.
        /// </summary>
        public GetEmployeeAccruedsIDEventArgs(string ID, bool OKClicked)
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
