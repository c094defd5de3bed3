using System;

namespace OA_BusinessObject
{
    public delegate void BeforeReturnFromCustomerResetPricesEventHandler(object sender, BeforeReturnFromCustomerResetPricesEventArgs e);

    /// <summary>
    /// Passed to handlers before the prime costs are reset. Setting Cancel to true aborts the reset.
    /// </summary>
    public class BeforeReturnFromCustomerResetPricesEventArgs : EventArgs
    {
        private PrimeCostChangingReasonENUM _ResetPrimeCostReason;
        private bool _Cancel;

        public BeforeReturnFromCustomerResetPricesEventArgs(bool Cancel, PrimeCostChangingReasonENUM ResetPrimeCostReason)
        {
            _Cancel = Cancel;
            _ResetPrimeCostReason = ResetPrimeCostReason;
        }

        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        public PrimeCostChangingReasonENUM ResetPrimeCostReason
        {
            get { return _ResetPrimeCostReason; }
        }
    }
}
