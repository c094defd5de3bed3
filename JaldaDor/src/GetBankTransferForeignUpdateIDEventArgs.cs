/*
 * Packages an integer update action, an ID string and an OK flag as event data for handlers of the
 * delegate declared here; the constructor sets all three, and read-only properties expose them.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO.Compression;
using OA_BusinessObject;

namespace JaldaDor
{
    public delegate void GetBankTransferForeignUpdateIDEventHandler(object sender, GetBankTransferForeignUpdateIDEventArgs e);
    public class GetBankTransferForeignUpdateIDEventArgs: EventArgs
    {
        /// <summary>
        /// These defaults are always overwritten because the only constructor assigns every field,
        /// so a null ID passed in replaces the empty string.
        /// </summary>
        private string _ID = "";
        private bool _OKClicked = false;
        private int _UpdateAction = 0;


        public GetBankTransferForeignUpdateIDEventArgs(int UpdateAction,string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }


        public string IDValue
        {
            get
            {
                return _ID;
            }
        }

        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }

        public int UpdateAction
        {
            get
            {
                return _UpdateAction;
            }
        }


    }
}
