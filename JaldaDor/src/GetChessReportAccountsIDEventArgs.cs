/*
 * Pairs a handler delegate with EventArgs exposing a string ID and an OK-clicked flag.
 */
using System;

namespace JaldaDor
{
    public delegate void GetChessReportAccountsIDEventHandler(object sender, GetChessReportAccountsIDEventArgs e);
    public class GetChessReportAccountsIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetChessReportAccountsIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // Copied as given; null is not rejected.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
