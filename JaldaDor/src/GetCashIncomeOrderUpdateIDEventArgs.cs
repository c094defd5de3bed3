/*
 * Carries an ID string, an OK-click flag and an integer update action to event handlers, all set
 * once at construction and read-only afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCashIncomeOrderUpdateIDEventHandler(object sender, GetCashIncomeOrderUpdateIDEventArgs e);
    public class GetCashIncomeOrderUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// Arguments come in the order action, ID, flag, which differs from the field order.
        /// </summary>
        public GetCashIncomeOrderUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked) 
        { 
            _ID=ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }

        public string IDValue { get { return _ID; } }
        public bool OKClicked { get { return _OKClicked; } }
        public int UpdateAction { get { return _UpdateAction; } }
    }
}
