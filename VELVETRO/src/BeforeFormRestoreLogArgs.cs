/*
 * Event data holding one log-ID string, set at construction and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO {
    public class BeforeFormRestoreLogArgs: EventArgs {

        private string _LogIDs;

        /// <summary>
        /// Stores the argument as given, with no check, so null passes through unchanged.
        /// </summary>
        public BeforeFormRestoreLogArgs(string LogIDs) {
            _LogIDs = LogIDs;
        }

        public string LogIDs {
            get { return _LogIDs; }
        }
    } //end: class BeforeFormRestoreLogArgs
}
