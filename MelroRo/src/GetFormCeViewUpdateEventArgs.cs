using System;
using System.Windows.Forms;


namespace MelroRo
{
    /// <summary>
    /// Event data passed when the view-update dialog closes; values are fixed at construction and
    /// exposed read-only, so handlers cannot alter them.
    /// </summary>
    public class GetFormCeViewUpdateEventArgs : EventArgs
    {
        private string _ViewName;
        private bool _OKClicked;

        /// <summary>
        /// ViewName is stored as given, including null or empty.
        /// </summary>
        public GetFormCeViewUpdateEventArgs(string ViewName, bool OKClicked)
        {
            _ViewName = ViewName;
            _OKClicked = OKClicked;
        }

        public string ViewName
        {
            get { return _ViewName;}
        }

        public bool OKClicked
        {
            get { return _OKClicked;}
        }
    }
}
