/*
 * Carries an ID string and an OK-clicked flag to handlers of the delegate below; both values are
 * set once in the constructor and exposed only through read-only properties.
 */
#region Using

using System;
#endregion

namespace JaldaDor
{
    public delegate void GetProformaInvoicesIDEventHandler(object sender, GetProformaInvoicesIDEventArgs e);
    public class GetProformaInvoicesIDEventArgs : EventArgs
    {
        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// ID is stored as given, with no check, so handlers may receive null or an empty string.
        /// </summary>
        public GetProformaInvoicesIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }

        private string _ID;
        private bool _OKClicked;
    }
}
