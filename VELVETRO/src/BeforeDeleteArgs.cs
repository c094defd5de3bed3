/*
 * Defines the argument objects BeforeDeleteArgs, BeforeCopyArgs and BeforePasteArgs. Each stores
 * WizardID and WizardTableID read-only and MessageText and DLL_Name read-write. The delete and
 * copy variants also hold an int array of row indexes, and only BeforeDeleteArgs has a Cancel
 * flag. Because the properties have setters and the arrays are held by reference, a handler can
 * swap in a different row list, text or DLL_Name on the same instance. Nothing is validated, so
 * null arrays and strings are accepted.
 */
using System;

namespace VELVETRO
{
    public class BeforeDeleteArgs : EventArgs
    {
        private bool _cancel;
        /// <summary>
        /// Holds the caller's array itself, not a copy, so element changes made through
        /// RowsForDelete or by the caller are seen on both sides. An empty or null array is stored
        /// as given.
        /// </summary>
        private int[] _RowsForDelete;
        private int _WizardID;
        private int _WizardTableID;
        private string _MessageText;
        private string _DLL_Name;

        public BeforeDeleteArgs(
            bool Cancel, 
            int[] RowsForDelete,
            int WizardID,
            int WizardTableID,
            string MessageText,
            string DLL_Name)
        {
            _cancel = Cancel;
            _RowsForDelete = RowsForDelete;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _MessageText = MessageText;
            _DLL_Name = DLL_Name;
        }

        /// <summary>
        /// Holds whatever the constructor received. Nothing in this class reads it, so its effect
        /// lies entirely with code that inspects the instance afterwards.
        /// </summary>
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

        public int[] RowsForDelete
        {
            get
            {
                return _RowsForDelete;
            }
            set
            {
                _RowsForDelete = value;
            }
        }

        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }

        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }

        public string MessageText
        {
            get
            {
                return _MessageText;
            }
            set
            {
                _MessageText = value;
            }
        }

        public string DLL_Name
        {
            get
            {
                return _DLL_Name;
            }
            set
            {
                _DLL_Name = value;
            }
        }
    }

    public class BeforeCopyArgs : EventArgs
    {
        /// <summary>
        /// Same sharing rule as the delete list: the array is referenced, not copied, and null or
        /// empty is kept unchanged.
        /// </summary>
        private int[] _RowsForCopy;
        private int _WizardID;
        private int _WizardTableID;
        private string _MessageText;
        private string _DLL_Name;

        public BeforeCopyArgs(
            int[] RowsForCopy,
            int WizardID,
            int WizardTableID,
            string MessageText,
            string DLL_Name)
        {
            _RowsForCopy = RowsForCopy;
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _MessageText = MessageText;
            _DLL_Name = DLL_Name;
        }

        public int[] RowsForCopy
        {
            get
            {
                return _RowsForCopy;
            }
            set
            {
                _RowsForCopy = value;
            }
        }

        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }

        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }

        public string MessageText
        {
            get
            {
                return _MessageText;
            }
            set
            {
                _MessageText = value;
            }
        }

        public string DLL_Name
        {
            get
            {
                return _DLL_Name;
            }
            set
            {
                _DLL_Name = value;
            }
        }
    }

    /// <summary>
    /// Has no row list and no Cancel flag. Only MessageText and DLL_Name can be changed after
    /// construction.
    /// </summary>
    public class BeforePasteArgs : EventArgs
    {
        private int _WizardID;
        private int _WizardTableID;
        private string _MessageText;
        private string _DLL_Name;

        public BeforePasteArgs(
            int WizardID,
            int WizardTableID,
            string MessageText,
            string DLL_Name)
        {
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _MessageText = MessageText;
            _DLL_Name = DLL_Name;
        }

        

        public int WizardID
        {
            get
            {
                return _WizardID;
            }
        }

        public int WizardTableID
        {
            get
            {
                return _WizardTableID;
            }
        }

        public string MessageText
        {
            get
            {
                return _MessageText;
            }
            set
            {
                _MessageText = value;
            }
        }

        public string DLL_Name
        {
            get
            {
                return _DLL_Name;
            }
            set
            {
                _DLL_Name = value;
            }
        }
    }

}
