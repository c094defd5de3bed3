/*
 * Declares the handler signature and an EventArgs that carries one ID string and whether OK was
 * clicked.
 */
using System;

namespace JaldaDor
{
    public delegate void GetCommentsIDEventHandler(object sender, GetCommentsIDEventArgs e);
    public class GetCommentsIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetCommentsIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
