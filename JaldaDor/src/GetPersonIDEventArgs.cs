/*
 * Event data that carries a person ID string and an OK-clicked flag, both set once in the
 * constructor and then only readable.
 */
using System;

namespace JaldaDor
{
    //Person編號傳遞的外掛事件
    public class GetPersonIDEventArgs : EventArgs
    {
        private String _ID;
        private Boolean _OKClicked;

        /// <summary>
        /// Stores both arguments unchanged, so a null ID is kept and returned as null.
        /// </summary>
        public GetPersonIDEventArgs(String ID, Boolean OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        //事件回傳客戶編號
        public String IDValue
        {
            get { return _ID; }
        }

        public Boolean OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
