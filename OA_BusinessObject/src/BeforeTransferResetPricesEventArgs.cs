/*
 * Holds the data for an event raised before prices are reset during a transfer. It carries the
 * reason for the reset and a Cancel flag that starts at the value the raiser passed and that
 * handlers may change.
 */
using System;
using GalmeBex;

namespace OA_BusinessObject
{
    public delegate void BeforeTransferResetPricesEventHandler(object sender, BeforeTransferResetPricesEventArgs e);

    public class BeforeTransferResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        public BeforeTransferResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
        {
            _Cancel = Cancel;
            _ResetSalePriceReason = ResetSalePriceReason;
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        /// <summary>
        /// Read-only: the reason is fixed by the constructor.
        /// </summary>
        public SalePriceChangingReasonENUM ResetSalePriceReason
        {
            get { return _ResetSalePriceReason; }
        }
    }
}
