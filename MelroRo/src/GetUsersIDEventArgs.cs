using System;

namespace MelroRo
{
    /// <summary>
    /// Immutable payload raised when the Users selection form closes.
    /// </summary>
    public class GetUsersIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetUsersIDEventArgs(string ID, bool OKClicked)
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
