/*
 * Carries an item ID string and an OK-clicked flag to handlers of the matching delegate, with both
 * values fixed at construction and only readable afterwards.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public delegate void GetItemIDEventHandler(object sender, GetItemIDEventArgs e);
    public class GetItemIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        
        public GetItemIDEventArgs(string ID, bool OKClicked)
        {            
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as it was passed in, unchecked, so it can be null or empty.
        /// </summary>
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
