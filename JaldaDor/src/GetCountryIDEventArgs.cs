/*
 * Declares a handler delegate and EventArgs passing an ID string and an OK-clicked flag to
 * subscribers.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCountryIDEventHandler(object sender, GetCountryIDEventArgs e);
    public class GetCountryIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetCountryIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
