/*
 * Packages a table name and an OK-clicked flag as event data; both are fixed at construction and
 * exposed only through read-only properties.
 */
using System;
using System.Windows.Forms;


namespace MelroRo
{
    public class GetFormCeTableUpdateEventArgs : EventArgs
    {
        private string _TableName;
        private bool _OKClicked;

        /// <summary>
        /// Arguments are stored unchecked, so a null table name passes through unchanged.
        /// </summary>
        public GetFormCeTableUpdateEventArgs(string TableName, bool OKClicked)
        {
            _TableName = TableName;
            _OKClicked = OKClicked;
        }

        public string TableName
        {
            get { return _TableName;}
        }

        public bool OKClicked
        {
            get { return _OKClicked;}
        }
    }
}
