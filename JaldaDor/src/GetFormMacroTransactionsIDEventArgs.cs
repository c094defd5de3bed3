/*
 * A delegate and its event-argument class pass a string ID and an OK-clicked flag to handlers;
 * both values are set once in the constructor and exposed only through get-only properties.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using OA_InterfaceTools;

namespace JaldaDor
{
    public delegate void GetFormMacroTransactionsIDEventHandler(object sender, GetFormMacroTransactionsIDEventArgs e);
    public class GetFormMacroTransactionsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetFormMacroTransactionsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID as passed to the constructor, including null.
        /// </summary>
        public string IDValue
        {
            get {return _ID;}
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
