/*
 * Defines an event payload and matching delegate that carry a string ID and an OK-clicked flag
 * from the code raising the event to its handlers.
 */
using System;


namespace JaldaDor
{
    public delegate void GetOrdersToSupplyersIDEventHandler(object sender, GetOrdersToSupplyersIDEventArgs e);
    public class GetOrdersToSupplyersIDEventArgs: EventArgs
    {
        private string _ID;

        private bool _OKClicked;

        /// <summary>
        /// Both values are set only here and have no setters, so handlers can read them but not
        /// change them.
        /// </summary>
        public GetOrdersToSupplyersIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the string exactly as passed to the constructor, null included.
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
