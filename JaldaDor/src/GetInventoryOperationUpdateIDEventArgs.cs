/*
 * Event data and its handler delegate carrying an update action code, an ID and an OK-clicked
 * flag, all set once by the constructor and read-only afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetInventoryOperationUpdateIDEventHandler(object sender, GetInventoryOperationUpdateIDEventArgs e);
    public class GetInventoryOperationUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// Arguments come in action, ID, flag order and are stored unchecked, so a null ID is
        /// returned as is.
        /// </summary>
        public GetInventoryOperationUpdateIDEventArgs(int UpdateAction,string ID,bool OKClicked)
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
        public int UpdateAction
        {
            get { return _UpdateAction; }
        }

    }
}
