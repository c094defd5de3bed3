/*
 * Event data that pairs an ID string with an OKClicked flag, both set once by the constructor and
 * read-only afterward, for handlers matching the delegate below.
 */
using System;

namespace JaldaDor
{
    public delegate void GetReturnFromCustomerOperationsIDEventHandler(object sender, GetReturnFromCustomerOperationsIDEventArgs e);
    public class GetReturnFromCustomerOperationsIDEventArgs : EventArgs
	{
        private string _ID;
        private bool _OKClicked;

		public GetReturnFromCustomerOperationsIDEventArgs(string ID, bool OKClicked)
		{
		    _ID = ID;
            _OKClicked = OKClicked;
		}		
		/// <summary>
		/// Returns the ID exactly as passed to the constructor, so it is null if null was passed.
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
