/*
 * Declares the handler delegate and its EventArgs, which hand subscribers an ID string and whether
 * OK was clicked.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBankTransfersTransitCodesIDEventHandler(object sender, GetBankTransfersTransitCodesIDEventArgs e);
    public class GetBankTransfersTransitCodesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetBankTransfersTransitCodesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // Stored unchecked, so it may be null.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
