using System;
using GalmeBex;

/* desc: GetOrdersOfTransfersEventArgs.cs:
 *          - This module contains the event arguments passed back by GetOrdersOfTransfers ( class declaration )
*/


namespace JaldaDor
{
    public delegate void GetOrdersOfTransfersUpdateIDEventHandler(object sender, GetOrdersOfTransfersUpdateIDEventArgs e);
    /// <summary>
    /// Immutable result of the transfer-order picker: every value is fixed in the constructor and
    /// only exposed through getters, so a handler cannot change what the dialog reported.
    /// </summary>
    public class GetOrdersOfTransfersUpdateIDEventArgs : EventArgs
    {        
        // ( update action ) //        
        // ( id ) //
        // ( passed_ok_clicked ) //
        //
        // Description: This class is used for GetOrdersOfTransfers

        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// The ID is stored as given, so null or empty passes through unchecked.
        /// </summary>
        public GetOrdersOfTransfersUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }

        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; } 
        }

        /// <summary>
        /// Plain int with no range check here.
        /// </summary>
        public int UpdateAction
        {
            get { return _UpdateAction; }
        }
    }
}
