/*
 * Carries an update action code, an ID string and an OK-click flag from an event raiser to its
 * handlers, with each value fixed at construction and exposed through a read-only property.
 */
using System;

namespace JaldaDor
{
    public delegate void GetProformaInvoicesUpdateIDEventHandler(object sender, GetProformaInvoicesUpdateIDEventArgs e);
    public class GetProformaInvoicesUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// Arguments go in the order action, ID, flag, so callers must pass the integer action code
        /// first.
        /// </summary>
        public GetProformaInvoicesUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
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
        public int UpdateAction
        {
            get
            {
                return _UpdateAction;
            }
        }
    }
}
