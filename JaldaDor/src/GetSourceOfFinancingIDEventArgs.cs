/*
 * Handler delegate plus EventArgs carrying an ID string and an OK-clicked flag to subscribers.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSourceOfFinancingIDEventHandler(object sender, GetSourceOfFinancingIDEventArgs e);
    public class GetSourceOfFinancingIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetSourceOfFinancingIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // No check on the ID value.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
