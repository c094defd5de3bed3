/*
 * Event data for OUCDocumentPickerChanged, read-only once built: the document array in its
 * extension-plus-content layout, a button-click flag, the key that ended the edit and whether
 * Shift was held.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCDocumentPickerEventArgs : EventArgs
    {
        private byte[] _DocumentPickerValue;
        private Boolean _ButtonClicked;
        private Keys _PressedKey;
        private Boolean _Shift;
        /// <summary>
        /// In the picker shown, every call passes false for _ButtonClicked, and the key is always
        /// Tab, Return or Escape.
        /// </summary>
        public OUCDocumentPickerEventArgs(Byte[] _DocumentPickerValue, bool _ButtonClicked, Keys _PressedKey, Boolean _Shift)
        {
            this._DocumentPickerValue = _DocumentPickerValue;
            this._ButtonClicked = _ButtonClicked;
            this._PressedKey = _PressedKey;
            this._Shift = _Shift;
        }
        public byte[] ResultDocumentPickerValue
        {
            get { return _DocumentPickerValue; }
        }
        public Boolean ButtonClicked
        {
            get { return _ButtonClicked; }
        }
        public Keys PressedKey
        {
            get { return _PressedKey; }
        }
        public Boolean Shift
        {
            get { return _Shift; }
        }
    }
}
