/*
 * Pairs a handler delegate with an EventArgs type that carries a string ID and an OK-clicked flag
 * to subscribers.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBankTransfersTaxDepartCodesIDEventHandler(object sender, GetBankTransfersTaxDepartCodesIDEventArgs e);
    public class GetBankTransfersTaxDepartCodesIDEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, set once in the constructor.
        /// </summary>
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetBankTransfersTaxDepartCodesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
