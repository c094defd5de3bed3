/*
 * Packages three values as event data: an ID string, whether OK was clicked, and an integer update
 * action. The constructor sets them once, and read-only properties expose them, so a handler
 * cannot alter them.
 */
namespace JaldaDor
{
    using System;
    using System.Windows.Forms;

    public class GetBudgetTransactionUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// The arguments come in a different order from the properties: the update action first,
        /// then the ID, then the OK flag.
        /// </summary>
        public GetBudgetTransactionUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
            this._UpdateAction = UpdateAction;
        }

        /// <summary>
        /// Returns the constructor's second argument, which may be null.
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

        public int UpdateAction
        {
            get
            {
                return this._UpdateAction;
            }
        }
    }
}
