/*
 * Carries an ID string and a boolean flag from an event raiser to its handlers; both are fixed at
 * construction and exposed only through read-only properties.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCashDeskInOrdersIDEventHandler(object sender, GetCashDeskInOrdersIDEventArgs e);
    public class GetCashDeskInOrdersIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Neither property has a setter, so handlers cannot change these values.
        /// </summary>
        public GetCashDeskInOrdersIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return this._OKClicked; }
        }
    }
}
