/*
 * Carries an ID string and a flag, both fixed when the object is built and read-only after that,
 * to handlers of the delegate declared below.
 */
using System;
namespace JaldaDor
{
    //==========================================================
    public delegate void GetCashDeskOutOrdersIDEventHandler(object sender, GetCashDeskOutOrdersIDEventArgs e);
    public class GetCashDeskOutOrdersIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        //===========================================================
        public GetCashDeskOutOrdersIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        //===========================================================
        public string IDValue
        {
            // Returns the ID exactly as the constructor received it, including null or empty,
            // since nothing here checks it.
            get { return _ID; }
        }
        //=================================================================
        public bool OKClicked
        {
            // Only the constructor sets this flag, so every handler reads the same value.
            get { return _OKClicked; }
        }
    }
}
