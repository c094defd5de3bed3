/*
 * Event data holding an ID string and an OK-clicked flag, both set once by the constructor and
 * then only readable through properties.
 */
using System;

namespace JaldaDor
{
    public class GetBudgetTransactionIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetBudgetTransactionIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed to the constructor, which does not check it, so it may
        /// be null or empty.
        /// </summary>
        public string IDValue
        {
            get { return this._ID; }
        }

        public bool OKClicked
        {
            get { return this._OKClicked; }
        }

    }
}
