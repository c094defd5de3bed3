/*
 * Handler delegate with EventArgs that expose a readonly ID string and a readonly OK-clicked flag.
 */
using System;

namespace JaldaDor
{
    public delegate void GetPurchaseMeansIDEventHandler(object sender, GetPurchaseMeansIDEventArgs e);
    public class GetPurchaseMeansIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetPurchaseMeansIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // The only place either field is written.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
