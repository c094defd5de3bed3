/*
 * Carries an ID string and an OK-clicked flag to GetEntriesIDEventHandler subscribers; both are
 * set once in the constructor and only read afterwards.
 */
using System;
namespace JaldaDor
{
	public delegate void GetEntriesIDEventHandler(object sender, GetEntriesIDEventArgs e);
	public class GetEntriesIDEventArgs : EventArgs
	{
		private string _ID;
        private bool _OKClicked;

        public GetEntriesIDEventArgs(string ID, bool OKClicked)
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
