using System;

namespace IxsaLor
{
    /// <summary>
    /// Immutable payload raised when the macro selection form closes.
    /// </summary>
    public class GetMacrosIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetMacrosIDEventArgs(string ID, bool OKClicked)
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
