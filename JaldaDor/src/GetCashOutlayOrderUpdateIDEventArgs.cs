using System;

namespace JaldaDor
{
    public delegate void GetCashOutlayOrderUpdateIDEventHandler(object sender, GetCashOutlayOrderUpdateIDEventArgs e);
    /// <summary>
    /// What FormCashOutlayOrderUpdate reports to its list after a save: the action, the ID as text
    /// and whether OK closed it.
    /// </summary>
    public class GetCashOutlayOrderUpdateIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;

        public GetCashOutlayOrderUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }

        public string IDValue { get { return _ID; } }
        public bool OKClicked { get { return _OKClicked; } }
        public int UpdateAction { get { return _UpdateAction; } }
    }
}
