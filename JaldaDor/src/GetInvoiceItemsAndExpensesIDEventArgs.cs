/*
 * Defines an event handler signature and an event-args type that carries a string ID together with
 * a flag telling whether OK was clicked.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    /// <summary>
    /// Subscribers receive the raiser as sender and read both values from the args.
    /// </summary>
    public delegate void GetInvoiceItemsAndExpensesIDEventHandler(object sender, GetInvoiceItemsAndExpensesIDEventArgs e);
    /// <summary>
    /// Get EventArgs to Check Is Panel Form is Close, no && yes
    /// </summary>
    public class GetInvoiceItemsAndExpensesIDEventArgs : EventArgs
    {
        #region --- Fields and Properties ------------------------------------
        private string _ID;
        /// <summary>
        /// The property has only a getter, and the backing field is set only by the constructor, so
        /// the ID cannot change after construction.
        /// </summary>
        public string IDValue { get => _ID; }
        private bool _OKClicked;
        public bool OKClicked { get => _OKClicked; }
        #endregion --- Fields and Properties ---
        #region --- Constructors ---------------------------------------------

        /// <summary>
        /// No validation is done, so a null or empty ID is stored as given.
        /// </summary>
        public GetInvoiceItemsAndExpensesIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        #endregion --- Constructors ---
        #region --- Methods --------------------------------------------------


        #endregion --- Methods ---
    }
}
