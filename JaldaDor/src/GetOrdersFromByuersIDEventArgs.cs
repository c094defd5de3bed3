/*
 * Defines an event handler delegate and the event-argument type it receives, which carries an ID
 * string and an OK-clicked flag as read-only values fixed at construction.
 */
namespace JaldaDor 
{
    using System;

    public delegate void GetOrdersFromByuersIDEventHandler(object sender, GetOrdersFromByuersIDEventArgs e);
    public class GetOrdersFromByuersIDEventArgs : EventArgs
    {        
        private string _ID;
        private bool _OKClicked;

        // Constructor.
        public GetOrdersFromByuersIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as given to the constructor, which accepts null or empty values
        /// unchecked.
        /// </summary>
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
    }
}
