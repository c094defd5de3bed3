/*
 * Carries an ID string and an OK-clicked flag from whoever raises the event to its handlers; both
 * values are set once in the constructor and only readable afterwards.
 */
using System;

namespace JaldaDor
{
   public delegate void GetOrdersOfTransfersOperationsIDEventHandler(object sender, GetOrdersOfTransfersOperationsIDEventArgs e);
   public  class GetOrdersOfTransfersOperationsIDEventArgs: EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Nothing is checked here, so a null or empty ID is stored and returned as given.
        /// </summary>
        public GetOrdersOfTransfersOperationsIDEventArgs(string ID, bool OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }
        public string IDValue
        {
            get { return _ID; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
