/*
 * Carries an ID string and an OK-clicked flag from a sender to handlers of the delegate. Both
 * values are fixed in the constructor and only exposed through read-only properties.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public delegate void GetEmployeeDepartmentIDEventHandler(object sender, GetEmployeeDepartmentIDEventArgs e);
    public class GetEmployeeDepartmentIDEventArgs : EventArgs
    {

        private string _ID;
        private bool _OKClicked;



        /// <summary>
        /// Both arguments are stored as given with no check, so a null ID comes back unchanged from
        /// IDValue.
        /// </summary>
        public GetEmployeeDepartmentIDEventArgs(string ID, bool OKClicked)
        {

            _ID = ID;

            _OKClicked = OKClicked;

        }


        public string IDValue {
            get {
                return _ID;
            }
        }

        public bool OKClicked {
            get {
                return _OKClicked;
            }
        }

    }
}
