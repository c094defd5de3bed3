/*
 * Event data carrying an ID string and an OK-clicked flag, both set once by the constructor and
 * exposed through read-only properties.
 */
using System;

namespace JaldaDor
{
    public class GetCostCentreGroupIDEventArgs : EventArgs
    {
        private string _ID = "";
        private bool _OKClicked = false;

        public GetCostCentreGroupIDEventArgs(string ID, bool OKClicked)
        {
            // The ID is stored as passed, so a null argument replaces the empty-string default.
            _ID = ID;
            _OKClicked = OKClicked;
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
    }
}
