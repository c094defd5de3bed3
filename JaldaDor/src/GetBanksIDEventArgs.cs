/*
 * Declares a handler signature whose EventArgs carry an ID string and a flag for whether OK was
 * clicked.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBanksIDEventHandler(object sender, GetBanksIDEventArgs e);
    public class GetBanksIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetBanksIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
