/*
 * Pairs a handler delegate with EventArgs whose readonly fields carry an ID string and whether OK
 * was clicked.
 */
using System;

namespace JaldaDor
{
    public delegate void GetDocumentTypesIDEventHandler(object sender, GetDocumentTypesIDEventArgs e);
    public class GetDocumentTypesIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetDocumentTypesIDEventArgs(string pIDValue, bool pOKClicked)
        {
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
