/*
 * Bundles four values for an event handler: an ID string, whether OK was clicked, a table of
 * account balances and an array of selected row indexes. The constructor sets them once and
 * getter-only properties expose them.
 */
using System;
using System.Data;
namespace JaldaDor
{
    public delegate void GetAccountBalancesIDEventHandler(object sender, GetAccountBalancesIDEventArgs e);
    public class GetAccountBalancesIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private DataTable _AccountBalances;
        private int[] _SelectedRows;
        /// <summary>
        /// Stores the given references as they are, so the table and array are shared with the
        /// caller, not copied.
        /// </summary>
        public GetAccountBalancesIDEventArgs(string ID, bool OKClicked, DataTable AccountBalances, int[] SelectedRows)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _AccountBalances = AccountBalances;
            _SelectedRows = SelectedRows;
        }

        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }

        public DataTable AccountBalances
        {
            get
            {
                return _AccountBalances;
            }
        }

        /// <summary>
        /// Returns that shared array, so a handler that changes its elements changes what every
        /// other holder sees.
        /// </summary>
        public int[] SelectedRows
        {
            get
            {
                return _SelectedRows;
            }
        }
    }
}
