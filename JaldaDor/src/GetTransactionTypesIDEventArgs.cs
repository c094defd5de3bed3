/*
 * EventArgs carrying a readonly ID string and a flag for whether OK was clicked, set at
 * construction.
 */
using System;

namespace JaldaDor
{
    public class GetTransactionTypesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetTransactionTypesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
