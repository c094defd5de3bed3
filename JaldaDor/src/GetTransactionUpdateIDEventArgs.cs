/*
 * Carries an update action code, an ID string and whether OK was clicked to handlers of the
 * matching delegate; all three are set once and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetTransactionUpdateIDEventHandler(object sender, GetTransactionUpdateIDEventArgs e);
    public class GetTransactionUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;
        /// <summary>
        /// No argument is checked, so a null ID reaches IDValue unchanged.
        /// </summary>
        public GetTransactionUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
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
