using System;

namespace JaldaDor
{
    /// <summary>
    /// Аргументи на събитие, с които се предава номерът
    /// на вързаната проводка и дали е направен избор.
    /// </summary>
    public class GetTransactionsLinksIDEventArgs : System.EventArgs
    {
        /// <summary>
        /// Set only by the constructor and exposed through read-only properties, so a handler
        /// cannot change the values after the event is raised; the identifier is stored as given,
        /// including null or empty.
        /// </summary>
        private string _ID;            // Уникален номер на връзката
        private bool _OKClicked;       // Дали е избрана вързаната проводка


        /// <summary>
        /// Конструктор на класа
        /// </summary>
        /// <param name="ID">Номер на вързаната проводка</param>
        /// <param name="OKClicked">Индикираща дали е направен избор</param>
        public GetTransactionsLinksIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        
        /// <summary>
        /// Номер на вързаната проводка
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }


        /// <summary>
        /// Индикираща дали е направен избор
        /// </summary>
        public bool OKClicked
        {
            // Handlers should check this before using IDValue, since the identifier may be passed
            // even when no choice was confirmed.
            get { return _OKClicked; }
        }        
    }
}
