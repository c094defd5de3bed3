/*
 * Handler delegate and EventArgs carrying an ID string and an OK-clicked flag, fixed at
 * construction.
 */
using System;

namespace JaldaDor
{
    public delegate void GetGenderIDEventHandler(object sender, GetGenderIDEventArgs e);
    public class GetGenderIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetGenderIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
