/*
 * Declares a handler signature and EventArgs holding a readonly ID string and OK-clicked flag.
 */
using System;

namespace JaldaDor
{
    public delegate void GetStatusIDEventHandler(object sender, GetStatusIDEventArgs e);
    public class GetStatusIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetStatusIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
