/*
 * Handler delegate and EventArgs that give subscribers an ID string and a flag for whether OK was
 * clicked.
 */
using System;

namespace JaldaDor
{
    public delegate void GetSalaryResultsArchiveIDEventHandler(object sender, GetSalaryResultsArchiveIDEventArgs e);
    public class GetSalaryResultsArchiveIDEventArgs : EventArgs
    {
        public readonly string IDValue;
        public readonly bool OKClicked;

        public GetSalaryResultsArchiveIDEventArgs(string pIDValue, bool pOKClicked)
        {
            // Null is stored as is.
            IDValue = pIDValue;
            OKClicked = pOKClicked;
        }
    }
}
