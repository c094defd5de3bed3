/*
 * Carries an ID string and an OK-clicked flag from an event's raiser to its handlers, with a
 * delegate type that matches the handler signature.
 */
using System;

namespace JaldaDor
{
    public delegate void GetOrganizationStructureAccountsIDEventHandler(object sender, GetOrganizationStructureAccountsIDEventArgs e);
    public class GetOrganizationStructureAccountsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Both values are set only here and have no setters, so handlers can read them but not
        /// change them.
        /// </summary>
        public GetOrganizationStructureAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as passed in, so it can be null.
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
