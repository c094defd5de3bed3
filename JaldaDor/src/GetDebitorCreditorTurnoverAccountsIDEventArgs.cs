/*
 * Passes an ID and an OK-click flag from a sender to handlers of the delegate below; both values
 * are set once in the constructor and can only be read afterwards.
 */
using System;
using OA_BusinessObject;
using OA_InterfaceTools;

namespace JaldaDor
{
    public delegate void GetDebitorCreditorTurnoverAccountsIDEventHandler(object sender, GetDebitorCreditorTurnoverAccountsIDEventArgs e);
    public class GetDebitorCreditorTurnoverAccountsIDEventArgs : EventArgs
    {
        string _ID;
        bool _OKClicked;

        public GetDebitorCreditorTurnoverAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue { get { return _ID; } }
        public bool OKClicked { get { return _OKClicked; } }
    }
}
