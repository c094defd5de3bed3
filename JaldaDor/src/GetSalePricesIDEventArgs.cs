/*
 * Declares the handler delegate and EventArgs whose ID string and OK flag are fixed when
 * constructed.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSalePricesIDEventHandler(object sender, GetSalePricesIDEventArgs e);
    public class GetSalePricesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetSalePricesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
