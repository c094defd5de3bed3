/*
 * Event data holding an ID string and an OK-clicked flag, both fixed at construction and exposed
 * only through read-only getters.
 */
using System;

namespace JaldaDor
{
    public class GetBudgetEntriesIDEventArgs : EventArgs
    {
        private String _ID;
        private Boolean _OKClicked;

        /// <summary>
        /// Stores both values as given, without checking them, so a null or empty ID passes through
        /// unchanged.
        /// </summary>
        public GetBudgetEntriesIDEventArgs(String ID, Boolean OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public String IDValue
        {
            get { return _ID; }
        }
        
        public Boolean OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
