/*
 * Event data holding an ID string and an OK flag, both set once in the constructor and then only
 * readable.
 */
using System;

namespace JaldaDor
{
    public class GetEmployeeIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        /// <summary>
        /// Stores both values as given, so a null or empty ID is kept unchanged.
        /// </summary>
        public GetEmployeeIDEventArgs(string ID,bool OKClicked)
        {            
            _ID = ID;
            _OKClicked = OKClicked;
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
