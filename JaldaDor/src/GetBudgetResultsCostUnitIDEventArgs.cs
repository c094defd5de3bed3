/*
 * Event data pairing an ID string with a flag for whether OK was clicked; both are set once by the
 * constructor and exposed only through read-only getters.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBudgetResultsCostUnitIDEventHandler(object sender, GetBudgetResultsCostUnitIDEventArgs e);
    public class GetBudgetResultsCostUnitIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Stores both arguments without checks, so a null or empty ID reaches handlers unchanged.
        /// </summary>
        public GetBudgetResultsCostUnitIDEventArgs(string ID, bool OKClicked)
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
