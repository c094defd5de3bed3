/*
 * Event data that holds an ID string and an OK-clicked flag, both set once in the constructor and
 * exposed only through read-only properties.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
	public class GetManufacturingExecutionsIDEventArgs : EventArgs
	{
		private string _ID;
		private bool _OKClicked;

		/// <summary>
		/// There is no validation, so a null or empty ID is stored as given.
		/// </summary>
		public GetManufacturingExecutionsIDEventArgs( string ID, bool OKClicked )
		{
			_ID = ID;
			_OKClicked = OKClicked;
		}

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
