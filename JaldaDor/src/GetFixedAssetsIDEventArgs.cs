/*
 * Carries an ID string and an OK-clicked flag from whoever raises a GetFixedAssetsIDEventHandler
 * event to its handlers; both are fixed at construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public delegate void GetFixedAssetsIDEventHandler(object sender, GetFixedAssetsIDEventArgs e);
    public class GetFixedAssetsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked ;
        /// <summary>
        /// The ID is stored unchanged, so a null or empty value reaches handlers as given.
        /// </summary>
        public GetFixedAssetsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID ;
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
