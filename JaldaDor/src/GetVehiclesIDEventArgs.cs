/*
 * Pairs a handler delegate with EventArgs exposing an ID string and an OK-clicked flag, both set
 * once.
 */
using System;

namespace JaldaDor
{
    public delegate void GetVehiclesIDEventHandler(object sender, GetVehiclesIDEventArgs e);
    public class GetVehiclesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetVehiclesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
