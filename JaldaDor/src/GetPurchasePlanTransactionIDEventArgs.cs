/*
 * Packs an ID string and an OKClicked flag into event arguments; the constructor fixes both and
 * getter-only properties expose them, so handlers cannot change them.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPurchasePlanTransactionIDEventHandler(object sender, GetPurchasePlanTransactionIDEventArgs e);
    public class GetPurchasePlanTransactionIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// ID is stored as given, null included.
        /// </summary>
        public GetPurchasePlanTransactionIDEventArgs(string ID , bool OKClicked)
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
