/*
 * Defines an event handler signature and its argument object, which carries an ID string, an
 * integer update action and an OK-clicked flag; the constructor sets all three once and only
 * read-only getters expose them, so handlers cannot change the values.
 */
using System;

using System.Windows.Forms;

namespace JaldaDor
{
    public delegate void GetOrdersToSupplyersUpdateIDEventHandler(object sender, GetOrdersToSupplyersUpdateIDEventArgs e);
    public class GetOrdersToSupplyersUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;
        

        /// <summary>
        /// Arguments are ordered action, ID, flag, not in field order, so callers must pass
        /// UpdateAction first.
        /// </summary>
        public GetOrdersToSupplyersUpdateIDEventArgs(int UpdateAction,string ID, bool OKClicked)
         {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }

        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }

        

        public int UpdateAction
        {
            get
            {
                return _UpdateAction;
            }
        }
    }
}
