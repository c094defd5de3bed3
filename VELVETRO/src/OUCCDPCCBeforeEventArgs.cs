/*
 * Carries a DPCCstruct value to handlers before a DPCC action, together with a Cancel flag they
 * may set. The struct is read-only here, while Cancel starts at the constructor's value and can be
 * changed.
 */
using System;

namespace VELVETRO
{
    public class OUCCDPCCBeforeEventArgs : EventArgs
    {
        private GalmeBex.DPCCstruct  _DPCCstruct;
        private bool _cancel;
        public OUCCDPCCBeforeEventArgs(bool Cancel, GalmeBex.DPCCstruct  pDPCCstruct)
        {
            _cancel = Cancel;
            _DPCCstruct = pDPCCstruct;
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
        public GalmeBex.DPCCstruct  pDPCCstruct
        {
            get
            {
                return _DPCCstruct;
            }
        }
    }
}
