/*
 * Handler delegate and EventArgs carrying an ID string and OK flag, both readonly and set only by
 * the constructor.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCalendarsIDEventHandler(object sender, GetCalendarsIDEventArgs e);
    public class GetCalendarsIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetCalendarsIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
