using System;
namespace JaldaDor
{
    /// <summary>
    /// Signature for handlers of events that carry a GetWriteOffOperationUpdateIDEventArgs payload.
    /// </summary>
    public delegate void GetWriteOffOperationUpdateIDEventHandler(object sender, GetWriteOffOperationUpdateIDEventArgs e);
    public class GetWriteOffOperationUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        /// <summary>
        /// Arguments come in the order UpdateAction, ID, OKClicked. Each is stored once and can
        /// only be read back through a getter.
        /// </summary>
        public GetWriteOffOperationUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }

        /// <summary>
        /// The property is named IDValue rather than ID. It returns the string exactly as it was
        /// passed in, including null.
        /// </summary>
        public string IDValue
        {
            get { return this._ID; }
        }

        public bool OKClicked
        {
            get { return this._OKClicked; }
        }

        public int UpdateAction
        {
            get { return this._UpdateAction; }
        }
    }
}
