/*
 * Handler delegate plus EventArgs holding a string ID and an OK-clicked flag, both fixed at
 * construction.
 */
using System;

namespace JaldaDor
{
    public delegate void GetBankTransfersTreasuryCodesIDEventHandler(object sender, GetBankTransfersTreasuryCodesIDEventArgs e);
    public class GetBankTransfersTreasuryCodesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        /// <summary>
        /// Readonly, so handlers see exactly what the raiser passed.
        /// </summary>
        public readonly bool OKClicked;

        public GetBankTransfersTreasuryCodesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
