/*
 * Holds the arguments for a notification raised before the prices of orders of transfer are reset.
 * Handlers can change the Cancel flag, and the code that raised the event reads the flag back
 * after the call. The reason for the sale price change is fixed when the object is built.
 */
using System;
using GalmeBex;

namespace OA_BusinessObject
{
    public delegate void BeforeOrdersOfTransferResetPricesEventHandler(object sender, BeforeOrdersOfTransferResetPricesEventArgs e);

    /// <summary>
    /// Passed to handlers before a price reset. Setting Cancel to true aborts the reset.
    /// </summary>
    public class BeforeOrdersOfTransferResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        /// <summary>
        /// Cancel starts at the raiser's value. The reason has no setter, so handlers can only read
        /// it.
        /// </summary>
        public BeforeOrdersOfTransferResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
        {
            _Cancel = Cancel;
            _ResetSalePriceReason = ResetSalePriceReason;
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        public SalePriceChangingReasonENUM ResetSalePriceReason
        {
            get { return _ResetSalePriceReason; }
        }
    }
}
