/*
 * Declares a handler delegate and EventArgs carrying an ID string and whether OK was clicked, both
 * readonly.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPurchasePlanResultsCostUnitIDEventHandler(object sender, GetPurchasePlanResultsCostUnitIDEventArgs e);
    public class GetPurchasePlanResultsCostUnitIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetPurchasePlanResultsCostUnitIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // Taken as given; the ID is not validated.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
