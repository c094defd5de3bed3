using System;

namespace VELVETRO
{ 
    /// <summary>
    /// Event Args class for the Import_OK_Clicked event.  Currently has no custom code.
    /// </summary>
    public class ImportOkClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for the ImportOkClicked event args class.
        /// </summary>
        public ImportOkClickedEventArgs()
        {
        }
    }
}
