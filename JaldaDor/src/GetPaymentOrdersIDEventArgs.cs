using System;

namespace JaldaDor
{
    public delegate void GetPaymentOrdersIDEventHandler(object sender, GetPaymentOrdersIDEventArgs e);
    /// <summary>
    /// Class for returned payment order ID
    /// </summary>
    public class GetPaymentOrdersIDEventArgs : EventArgs
    {
        /// <summary>
        /// ID for get
        /// </summary>
        private string _ID;

        /// <summary>
        /// Ok Clicked
        /// </summary>
        private bool _OKClicked;

        /// <summary>
        /// Constructor
        /// </summary>
        public GetPaymentOrdersIDEventArgs(string ID, bool OKClicked)
        {
            // Stored as given: a null or empty ID is kept unchanged, so handlers should check
            // OKClicked and the value itself.
            _ID = ID;
            _OKClicked = OKClicked;
        }
        /// <summary>
        /// ID value
        /// </summary>
        public string IDValue
        {
            get
            {
                return _ID;
            }                
        }

        /// <summary>
        /// Read-only after construction; a handler that receives this object cannot change the
        /// confirmation flag, which holds exactly the value passed to the constructor.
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
