using System;

namespace MelroRo
{
    /// <summary> to get values from form on form closed </summary>
    public class GetFormTableUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only, so every handler of one event sees
        /// the same table name and OK state.
        /// </summary>
        private string _TableName;
        private bool _OKClicked;

        /// <summary>
        /// TableName is stored as given, with no check for null or empty.
        /// </summary>
        public GetFormTableUpdateEventArgs(string TableName, bool OKClicked)
        {
            _TableName = TableName;
            _OKClicked = OKClicked;
        }
        /// <summary> name of updated table </summary>
        public string TableName
        {
            get { return _TableName; }
        }
        /// <summary> mark if form closed by OK </summary>
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
