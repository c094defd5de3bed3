/*
 * Holds the arguments for a notification raised before proforma prices are reset. Cancel is read
 * and write, so a handler can change it for the raiser to read back. The sale price changing
 * reason is set once in the constructor.
 */
using System;
using GalmeBex;

namespace OA_BusinessObject
{
    public delegate void BeforeProformaResetPricesEventHandler(object sender, BeforeProformaResetPricesEventArgs e);

    /// <summary>
    /// Passed to handlers before a price reset. Setting Cancel to true aborts the reset.
    /// </summary>
    public class BeforeProformaResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        /// <summary>
        /// Both values come from the raiser. Only Cancel can change after construction.
        /// </summary>
        public BeforeProformaResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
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
