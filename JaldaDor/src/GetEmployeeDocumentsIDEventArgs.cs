using System;

namespace JaldaDor
{
    public delegate void GetEmployeeDocumentsIDEventHandler(object sender, GetEmployeeDocumentsIDEventArgs e);
    /// <summary>
    /// items which will be transfered when an employee document ID is selected
    /// </summary>
    public class GetEmployeeDocumentsIDEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor and exposed read-only, so a handler cannot
        /// change the selection it receives.
        /// </summary>
        private string _ID;
        private bool _OKClicked;

        /// <summary>
        /// The ID is stored as given; null or empty is not rejected here.
        /// </summary>
        public GetEmployeeDocumentsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        
        /// <summary>
        /// ID information which will be sent
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }

        /// <summary>
        /// returns value about if the form closed by clicking OK
        /// </summary>
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
