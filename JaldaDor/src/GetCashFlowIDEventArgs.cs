/*
 * Carries a string ID and a boolean OKClicked flag to handlers of GetCashFlowIDEventHandler; both
 * are fixed at construction and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCashFlowIDEventHandler(object sender, GetCashFlowIDEventArgs e);
    public class GetCashFlowIDEventArgs : EventArgs
    {
        string _ID;
        bool _OKClicked;

        /// <summary>
        /// Both values are stored as given without checks, so IDValue can be null or empty.
        /// </summary>
        public GetCashFlowIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue {
            get{
                return _ID;
            }
        }

        public bool OKClicked {
            get
            {
                return _OKClicked;
            }
        }
    }
}
