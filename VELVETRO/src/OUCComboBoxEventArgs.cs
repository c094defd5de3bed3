/*
 * Carries one OUCComboBoxChanged notification: the combo text, whether it came from opening the
 * list, the key that ended the action, Shift, whether focus left, and the selected index (-1 when
 * none). Only the text can be changed after construction.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCComboBoxEventArgs : EventArgs
    {
        private string textValue;
        private bool _ButtonClicked;
        private Keys _PressedKey;
        private bool _Shift;
        private bool _Leave;
        private int _SelectedIndex;

        public OUCComboBoxEventArgs(string textValue, bool _ButtonClicked, Keys _PressedKey, bool _Shift, bool _Leave, int SelectedIndex)
        {
            // CR and LF are removed so that the value is a single line, and a null text throws
            // here. The ComboBoxValue setter skips this step.
            this.textValue = textValue.Replace("\r", "").Replace("\n", "");
            this._ButtonClicked = _ButtonClicked;
            this._PressedKey = _PressedKey;
            this._Shift = _Shift;
            this._Leave = _Leave;
            _SelectedIndex = SelectedIndex;
        }

        public string ComboBoxValue 
        { 
            get { return textValue; } 
            set { textValue = value; } 
        }
        public bool ButtonClicked 
        { 
            get { return _ButtonClicked; } 
        }
        public Keys PressedKey 
        { 
            get { return _PressedKey; } 
        }
        public bool Shift
        {
            get { return _Shift; }
        }
        public bool Leave
        {
            get { return _Leave; }
        }
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
        }
    }
}
