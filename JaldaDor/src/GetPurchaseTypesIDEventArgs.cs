/*
 * Pairs a handler signature with EventArgs passing one ID string and an OK-clicked flag.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPurchaseTypesIDEventHandler(object sender, GetPurchaseTypesIDEventArgs e);
    public class GetPurchaseTypesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        /// <summary>
        /// Readonly; set only by the constructor.
        /// </summary>
        public readonly bool OKClicked;

        public GetPurchaseTypesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
