/*
 * Carries a city key as text and whether OK was clicked, with a matching handler delegate; both
 * values are set once in the constructor and are read-only.
 */
using System;

namespace JaldaDor {
    public delegate void GetCityIDEventHandler(object sender, GetCityIDEventArgs e);
    public class GetCityIDEventArgs : EventArgs {
        private readonly string _ID;
        private readonly bool _OKClicked;
        public GetCityIDEventArgs(string ID, bool OKClicked) {
            _ID = ID;
            _OKClicked = OKClicked;
        }
        public string IDValue {
            get { return _ID; }
        }
        public bool OKClicked {
            get { return _OKClicked; }
        }
    }
}
