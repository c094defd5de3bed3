/*
 * Passes an ID string and a flag saying whether OK was clicked to event handlers; the constructor
 * sets both, and they are read-only afterwards.
 */
namespace JaldaDor
{

    public delegate void GetActiveTrialBalanceAccountsIDEventHandler(object sender, GetActiveTrialBalanceAccountsIDEventArgs e);
    public class GetActiveTrialBalanceAccountsIDEventArgs : System.EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetActiveTrialBalanceAccountsIDEventArgs(string ID, bool OKClicked)
        {
            // The ID is not checked, so a null or empty ID reaches IDValue unchanged.
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue { get { return _ID; } }
        public bool OKClicked { get { return _OKClicked; } }

    }
}
