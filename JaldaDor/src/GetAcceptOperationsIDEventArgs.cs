/*
 * Passes an ID string and an OK-clicked flag to handlers through the matching delegate; both are
 * set once in the constructor and only readable afterwards.
 */
using System;

namespace JaldaDor
{
    public delegate void GetAcceptOperationsIDEventHandler(object sender, GetAcceptOperationsIDEventArgs e);
    public class GetAcceptOperationsIDEventArgs : EventArgs
    {
        #region Private Attributes
        private string _ID;
        private bool _OKClicked;

        #endregion


        #region Constructor

        /// <summary>
        /// Stores both arguments as given, so a null ID reaches IDValue unchanged.
        /// </summary>
        public GetAcceptOperationsIDEventArgs(string ID,bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        #endregion

        #region Getters &Setter

        public string IDValue
        {
            get { return _ID; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }

        #endregion

    }
}
