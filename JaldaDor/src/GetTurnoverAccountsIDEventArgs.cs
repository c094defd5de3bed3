using System;

namespace JaldaDor
{
    public delegate void GetTurnoverAccountsIDEventHandler(object sender, GetTurnoverAccountsIDEventArgs e);
    /// <summary>
    /// Аргументы события выбора счетов
    /// </summary>
    public class GetTurnoverAccountsIDEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed here and read-only afterwards; the ID is stored as given, with no
        /// check for null or empty.
        /// </summary>
        public GetTurnoverAccountsIDEventArgs(String ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        private string _ID;

        public string IDValue
        {
            get { return _ID; }
        }

        private bool _OKClicked;
        
        /// <summary>
        /// Принимает значение True, если была нажата клавиша OK
        /// </summary>
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
