using System;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// Raised by OUCTextBoxButton on its button, on Enter, Tab, Escape and arrow keys and on leave.
    /// </summary>
    public class OUCTextBoxEventArgs : EventArgs
    {
        private string _textBoxValue;
        private bool _ButtonClicked;
        private Keys _PressedKey;
        private bool _Shift;
        private bool _Leave;
        private int _WizardID;
        private int _WizardObjectID;

        public OUCTextBoxEventArgs(string textBoxValue, bool ButtonClicked, Keys PressedKey, bool Shift, bool Leave, int WizardID, int WizardObjectID)
        {
            _textBoxValue = textBoxValue;
            _ButtonClicked = ButtonClicked;
            _PressedKey = PressedKey;
            _Shift = Shift;
            _Leave = Leave;
            _WizardID = WizardID;
            _WizardObjectID = WizardObjectID;
        }

        public string textBoxValue
        {
            get { return _textBoxValue; }
            set { _textBoxValue = value; }
        }
        public bool ButtonClicked { get { return _ButtonClicked; } }
        public Keys PressedKey { get { return _PressedKey; } }
        public bool Shift { get { return _Shift; } }
        public bool Leave { get { return _Leave; } }
        public int WizardID { get { return _WizardID; } }
        public int WizardObjectID { get { return _WizardObjectID; } }
    }

    /// <summary>
    /// Raised by OUCTextBoxButton when a key moves the caret or changes the text.
    /// </summary>
    public class OUCTextBoxCaretEventArgs : EventArgs
    {
        private string _TextBoxButtonKeyChar;

        public OUCTextBoxCaretEventArgs(string TextBoxButtonKeyChar)
        {
            _TextBoxButtonKeyChar = TextBoxButtonKeyChar;
        }
        public string TextBoxButtonKeyChar { get { return _TextBoxButtonKeyChar; } }
    }
}
