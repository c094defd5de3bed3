/*
 * Defines an event delegate and its argument object, which carries an ID string, an OK flag and an
 * integer action code, all set once by the constructor and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetOrdersFromByuerUpdateIDEventHandler(object sender, GetOrdersFromByuerUpdateIDEventArgs e);
    public class GetOrdersFromByuerUpdateIDEventArgs : EventArgs
    {

        private string _ID = "";
        private bool _OKClicked = false;
        private int _UpdateAction = 0;

        public GetOrdersFromByuerUpdateIDEventArgs(int UpdateAction,string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        /// <summary>
        /// Returns the ID exactly as passed in, so it is null if the caller passed null.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
        public int UpdateAction
        {
            get { return _UpdateAction; }
        }
    }
}
