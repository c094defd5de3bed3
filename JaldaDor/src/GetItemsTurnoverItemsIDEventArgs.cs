/*
 * Declares the handler signature and EventArgs holding an ID string plus an OK flag.
 */
using System;

namespace JaldaDor
{
    public delegate void GetItemsTurnoverItemsIDEventHandler(object sender, GetItemsTurnoverItemsIDEventArgs e);
    public class GetItemsTurnoverItemsIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetItemsTurnoverItemsIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // Stored as passed, null included.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
