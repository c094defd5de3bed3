/*
 * Defines read-only event data carrying an update action code, an ID string and an OK-clicked
 * flag, plus the matching handler delegate; all three values are fixed at construction.
 */
namespace JaldaDor {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Handlers receive the raising object as sender.
    /// </summary>
    public delegate void GetReturnToSupplierOperationUpdateIDEventHandler(object sender, GetReturnToSupplierOperationUpdateIDEventArgs e);
    public class GetReturnToSupplierOperationUpdateIDEventArgs : EventArgs {
        #region Private Data Members
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the arguments as given, with no validation, so a null ID stays null.
        /// </summary>
        public GetReturnToSupplierOperationUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked) {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Exposes the constructor's ID argument under a different property name.
        /// </summary>
        public string IDValue {
            get { return _ID; }
        }
        public bool OKClicked {
            get { return _OKClicked; }
        }
        /// <summary>
        /// The int code is passed through unchecked; no meanings are defined here.
        /// </summary>
        public int UpdateAction {
            get { return _UpdateAction; }
        }
        #endregion
    }
}
