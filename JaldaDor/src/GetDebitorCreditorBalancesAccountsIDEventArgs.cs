/*
 * Bundles a string ID and a boolean flag into event arguments passed to handlers of the matching
 * delegate type; both values are set once in the constructor and can only be read afterwards.
 */
using System;

namespace JaldaDor
{
   public delegate void GetDebitorCreditorBalancesAccountsIDEventHandler(object sender, GetDebitorCreditorBalancesAccountsIDEventArgs e);
   public class GetDebitorCreditorBalancesAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetDebitorCreditorBalancesAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the constructor's ID argument unchanged, so a null ID reaches handlers as null.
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
