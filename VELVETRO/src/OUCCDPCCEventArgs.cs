/*
 * Event data for a DPCC notification: a DPCCstruct value plus the wizard ID and wizard object ID
 * it belongs to. A handler can replace the struct through its setter, but both IDs stay fixed
 * after construction.
 */
using System;

namespace VELVETRO
{
    public class OUCCDPCCEventArgs : EventArgs
    {
        private GalmeBex.DPCCstruct _DPCCstruct;
        private int _WizardID;
        private int _WizardObjectID;
        public OUCCDPCCEventArgs(GalmeBex.DPCCstruct pDPCCstruct, int _WizardID, int _WizardObjectID)
        {
            _DPCCstruct = pDPCCstruct;
            this._WizardID = _WizardID;
            this._WizardObjectID = _WizardObjectID;
        }

        public GalmeBex.DPCCstruct pDPCCstruct
        {
            get { return _DPCCstruct; }
            set { _DPCCstruct = value; }
        }

        public int WizardID
        {
            get { return _WizardID; }
        }
        public int WizardObjectID
        {
            get { return _WizardObjectID; }
        }
    }
}
