/*
 * BeforeExportArgs holds a writable Cancel flag and a writable export file name. AfterExportArgs
 * carries the file name alone. Both values can be reassigned on the instance a handler receives.
 */
using System;

namespace VELVETRO
{
    public class BeforeExportArgs : EventArgs
    {
        private bool _cancel;
        private string _ExportFileName;

        public BeforeExportArgs(
            bool Cancel,
           string ExportFileName) 
        {
            _cancel = Cancel;
            _ExportFileName = ExportFileName;
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }

        public string ExportFileName
        {
            get
            {
                return _ExportFileName;
            }
            set
            {
                _ExportFileName = value;
            }
        }
    }



    /// <summary>
    /// Has no Cancel flag, but its ExportFileName still has a setter.
    /// </summary>
    public class AfterExportArgs : EventArgs
    {
     
        private string _ExportFileName;

        public AfterExportArgs(
            string ExportFileName)
        {
            _ExportFileName = ExportFileName;
        }


        public string ExportFileName
        {
            get
            {
                return _ExportFileName;
            }
            set
            {
                _ExportFileName = value;
            }
        }
    }

}
