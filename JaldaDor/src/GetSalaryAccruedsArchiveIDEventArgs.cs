/*
 * Defines a handler delegate and event arguments that pass a string ID and an OK-clicked flag to
 * subscribers.
 */
using System;
using System.Windows.Forms;

using OA = JaldaDor;

namespace JaldaDor
{
    /* EventArgs */

    public delegate void GetSalaryAccruedsArchiveIDEventHandler(object sender, GetSalaryAccruedsArchiveIDEventArgs e);
    public class GetSalaryAccruedsArchiveIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Both values are set only here; the properties below expose them read-only, so handlers
        /// cannot change them.
        /// </summary>
        public GetSalaryAccruedsArchiveIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue => _ID;
        public bool OKClicked => _OKClicked;
    }
}
