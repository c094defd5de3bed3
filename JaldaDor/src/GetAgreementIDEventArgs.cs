/*
 * Holds an ID string and a boolean flag as event data, both set once in the constructor and
 * exposed only through read-only getters.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public class GetAgreementIDEventArgs : EventArgs
    {
		private string _ID;
		private bool _OKClicked;

		public GetAgreementIDEventArgs(string ID, bool OKClicked)
		{
			_ID = ID;
			_OKClicked = OKClicked;
		}

		public string IDValue
		{
			get
			{
				return (_ID);
			}
		}

		public bool OKClicked
		{
			get
			{
				return (_OKClicked);
			}
		}
	}
}
