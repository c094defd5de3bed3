/*
 * Event data for the handler delegate declared here: it carries a Cancel flag that any handler may
 * set and a reset reason fixed at construction. Cancel is the only value a handler can change.
 */
using System;
using GalmeBex;

namespace OA_BusinessObject
{
    public delegate void BeforeOrdersFromByuersResetPricesEventHandler(object sender, BeforeOrdersFromByuersResetPricesEventArgs e);

    public class BeforeOrdersFromByuersResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        public BeforeOrdersFromByuersResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
            : base()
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
        /// Read-only, so handlers can see the reason but cannot alter it.
        /// </summary>
        public SalePriceChangingReasonENUM ResetSalePriceReason
        {
            get { return _ResetSalePriceReason; }
        }
    }

}
