/*
 * A delegate and an EventArgs subclass that carry a string ID and a flag telling whether OK was
 * clicked; both values are set once in the constructor and can only be read afterwards.
 */
namespace JaldaDor
{
    public delegate void GetDifferentChartOfAccountsBalancesAccountsIDEventHandler(object sender, GetDifferentChartOfAccountsBalancesAccountsIDEventArgs e);
    public class GetDifferentChartOfAccountsBalancesAccountsIDEventArgs : System.EventArgs
    {
        #region Attributes

        private string _ID;
        private bool _OKClicked;

        #endregion

        #region Construction

        /// <summary>
        /// The ID is not checked, so a null or empty ID reaches IDValue unchanged.
        /// </summary>
        public GetDifferentChartOfAccountsBalancesAccountsIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        #endregion

        #region Properties

        public string IDValue
        {
            get { return _ID;}
        }

        public bool OKClicked
        {
            get { return _OKClicked;}	
        }

        #endregion
    }
}
