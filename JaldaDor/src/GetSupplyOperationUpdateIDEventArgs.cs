/*
 * Carries an update action code, an ID string and an OK-clicked flag, fixed at construction, to
 * handlers of the matching event delegate through read-only properties.
 */
using System;

namespace JaldaDor
{
    //==============================================================================
    public delegate void GetSupplyOperationUpdateIDEventHandler(object sender, GetSupplyOperationUpdateIDEventArgs e);
    public class GetSupplyOperationUpdateIDEventArgs : EventArgs
    {
        //==============================================================================
        string _ID;
        bool _OKClicked;
        Int32 _UpdateAction;

        /// <summary>
        /// Takes the action code first, then the ID and flag, and stores each as given without any
        /// checks.
        /// </summary>
        public GetSupplyOperationUpdateIDEventArgs(Int32 UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        /// <summary>
        /// Exposes the ID field under the name IDValue, unchanged, so it may be null.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }
        public bool OKClicked
        {
            get { return _OKClicked; }
        }
        public Int32 UpdateAction
        {
            get { return _UpdateAction; }
        }
    }
    //==============================================================================
}
//============================================================================================
