/*
 * Carries the data for the event raised before an inventory operation resets its sale prices: the
 * reset reason and a Cancel flag. InventoryOperation.ResetPrices creates it with Cancel false and
 * stops if a handler sets Cancel to true.
 */
using System;
using GalmeBex;

namespace OA_BusinessObject
{
    public delegate void BeforeInventoryResetPricesEventHandler(object sender, BeforeInventoryResetPricesEventArgs e);

    public class BeforeInventoryResetPricesEventArgs : EventArgs
    {
        private SalePriceChangingReasonENUM _ResetSalePriceReason;
        private bool _Cancel;

        public BeforeInventoryResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM ResetSalePriceReason)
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
