/*
 * Carries an ID string and an OK-clicked flag to event handlers; both are set once in the
 * constructor and are only readable afterwards.
 */
using System;

namespace JaldaDor
{
	public delegate void GetCurrencyRatesIDEventHandler(object sender, GetCurrencyRatesIDEventArgs e);
	public class GetCurrencyRatesIDEventArgs : EventArgs
	{
		private string _ID;
		private bool _OKClicked;

		public GetCurrencyRatesIDEventArgs(string ID, bool OKClicked)
		{
			_ID = ID;
			_OKClicked = OKClicked;
		}
		/// <summary>
		/// Returns the constructor's ID argument unchanged, with no null or empty check.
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
