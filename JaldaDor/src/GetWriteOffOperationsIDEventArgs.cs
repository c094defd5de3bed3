using System;

namespace JaldaDor
{
    public delegate void GetWriteOffOperationsIDEventHandler(object sender, GetWriteOffOperationsIDEventArgs e);
    /// <summary>
    /// Carries an ID string and an OK flag to handlers; both are set only in the constructor and
    /// exposed read-only.
    /// </summary>
    public class GetWriteOffOperationsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// Nothing is validated, so a null or empty ID is stored as given.
        /// </summary>
        public GetWriteOffOperationsIDEventArgs(string ID, bool OKClicked)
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

        /// <summary>
        /// IDValue returns the stored ID whether this flag is true or false.
        /// </summary>
        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }
}
