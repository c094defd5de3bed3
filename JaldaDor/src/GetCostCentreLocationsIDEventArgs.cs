/*
 * Handler delegate plus EventArgs with an ID string and OK flag; neither can change after
 * construction.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCostCentreLocationsIDEventHandler(object sender, GetCostCentreLocationsIDEventArgs e);
    public class GetCostCentreLocationsIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetCostCentreLocationsIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // No null or empty check.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
