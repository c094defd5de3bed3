using System;

namespace JaldaDor
{
    /// <summary>
    /// Handlers receive the sender and an args object carrying an ID string and a flag.
    /// </summary>
    public delegate void GetDebitorCreditorsIDEventHandler(object sender, GetDebitorCreditorsIDEventArgs e);
    public class GetDebitorCreditorsIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked = false;
        /// <summary>
        /// Both values are set only here, and the properties expose them read-only, so a handler
        /// cannot change what the raiser passed.
        /// </summary>
        public GetDebitorCreditorsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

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
