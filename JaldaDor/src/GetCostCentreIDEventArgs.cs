/*
 * Carries a cost centre ID and an OK-clicked flag from an event raiser to handlers of the matching
 * delegate; both values are fixed by the constructor and read through getters only.
 */
using System;

using OA_BusinessObject;

namespace JaldaDor
{
    public delegate void GetCostCentreIDEventHandler(object sender, GetCostCentreIDEventArgs e);
    public class GetCostCentreIDEventArgs : EventArgs
    {
        private string _ID;
        private Boolean _OKClicked;

        public GetCostCentreIDEventArgs(string ID, Boolean OKClicked)
        {
            this._ID = ID;
            this._OKClicked = OKClicked;
        }

        public string IDValue
        {
            get
            {
                return this._ID;
            }
        }

        /// <summary>
        /// Lets handlers tell whether IDValue was confirmed with OK.
        /// </summary>
        public Boolean OKClicked
        {
            get
            {
                return this._OKClicked;
            }
        }

    }


}
