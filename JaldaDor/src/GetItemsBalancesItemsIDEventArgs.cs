/*
 * Carries a result to event subscribers: an ID string, a flag and a table of item balances, all
 * set once in the constructor and only readable afterwards.
 */
using System;
using System.Data;


namespace JaldaDor
{
    public delegate void GetItemsBalancesItemsIDEventHandler(object sender, GetItemsBalancesItemsIDEventArgs e);
    public class GetItemsBalancesItemsIDEventArgs : EventArgs
    {
        private string _IDs;
        private bool _OKClicked;

        private DataTable _ItemsBalances;

        /// <summary>
        /// The table reference is stored as given, so later edits to that table show through
        /// ItemsBalances.
        /// </summary>
        public GetItemsBalancesItemsIDEventArgs(string IDs, bool OKClicked, DataTable ItemsBalances)
        {
            this._IDs = IDs;
            this._OKClicked = OKClicked;

            this._ItemsBalances = ItemsBalances;
        }

        /// <summary>
        /// Returns the IDs argument unchanged, null included.
        /// </summary>
        public string IDValues
        {
            get
            {
                return this._IDs;
            }
        }

        public bool OKClicked
        {
            get
            {
                return this._OKClicked;
            }
        }

        public System.Data.DataTable ItemsBalances
        {
            get
            {
                return this._ItemsBalances;
            }
        }
    }
}
