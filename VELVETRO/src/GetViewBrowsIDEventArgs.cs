/*
 * Event data that carries an ID string, whether OK was clicked and a table of selected rows; all
 * three are set once in the constructor and exposed only through read-only properties.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO
{
	public class GetViewBrowsIDEventArgs : EventArgs
	{
		private string _ID;
		private bool _OKClicked;
		private System.Data.DataTable _SelectedRows;

		public GetViewBrowsIDEventArgs(string ID, bool OKClicked, System.Data.DataTable SelectedRows)
		{
			this._ID = ID;
			this._OKClicked = OKClicked;
			this._SelectedRows = SelectedRows;
		}

		public string IDValue
		{
			get { return _ID; }
		}
		public bool OKClicked
		{
			get { return _OKClicked; }
		}
		public System.Data.DataTable SelectedRows
		{
			get { return _SelectedRows; }
		}
	}
}
