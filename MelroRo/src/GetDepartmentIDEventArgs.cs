using System;

namespace MelroRo
{
    /// <summary>
    /// Immutable payload raised when the Department selection form closes.
    /// </summary>
    public class GetDepartmentIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetDepartmentIDEventArgs(string ID, bool OKClicked)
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
