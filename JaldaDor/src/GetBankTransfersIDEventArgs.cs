/*
 * Carries an ID string and an OK-clicked flag to handlers through the matching delegate; both
 * values are set once in the constructor and exposed read-only.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBankTransfersIDEventHandler(object sender, GetBankTransfersIDEventArgs e);
    public class GetBankTransfersIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        /// <summary>
        /// Stores both arguments unchanged, so a null or empty ID reaches handlers as given.
        /// </summary>
        public GetBankTransfersIDEventArgs(string ID , bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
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
