using System;
using System.Windows.Forms;

namespace VELVETRO
{
    /// <summary>
    /// Raised by OUCCheckBox, the grid's check box editor, on a key or on leave.
    /// </summary>
    public class OUCCheckBoxEventArgs : EventArgs
    {
        private bool _CheckValue;
        private Keys _PressedKey;
        private bool _Shift;
        private bool _Leave;

        public OUCCheckBoxEventArgs(bool CheckValue, Keys PressedKey, bool Shift, bool Leave)
        {
            _CheckValue = CheckValue;
            _PressedKey = PressedKey;
            _Shift = Shift;
            _Leave = Leave;
        }
        public bool CheckValue
        {
            get { return _CheckValue; }
            set { _CheckValue = value; }
        }
        public Keys PressedKey { get { return _PressedKey; } }
        public bool Shift { get { return _Shift; } }
        public bool Leave { get { return _Leave; } }
    }

    /// <summary>
    /// Raised by the wizard's prompt controls (check box, radio buttons, button) when their value changes.
    /// </summary>
    public class OUCCheckBoxPromptEventArgs : EventArgs
    {
        private int _WizardID;
        private int _WizardObjectID;

        public OUCCheckBoxPromptEventArgs(int WizardID, int WizardObjectID)
        {
            _WizardID = WizardID;
            _WizardObjectID = WizardObjectID;
        }
        public int WizardID { get { return _WizardID; } }
        public int WizardObjectID { get { return _WizardObjectID; } }
    }

    public class OUCRadioButtonPromptEventArgs : EventArgs
    {
        private int _WizardID;
        private int _WizardObjectID;
        private int _Value;

        public OUCRadioButtonPromptEventArgs(int WizardID, int WizardObjectID, int Value)
        {
            _WizardID = WizardID;
            _WizardObjectID = WizardObjectID;
            _Value = Value;
        }
        public int WizardID { get { return _WizardID; } }
        public int WizardObjectID { get { return _WizardObjectID; } }
        public int Value { get { return _Value; } }
    }

    public class OUCButtonEventArgs : EventArgs
    {
        private int _WizardID;
        private int _WizardObjectID;

        public OUCButtonEventArgs(int WizardID, int WizardObjectID)
        {
            _WizardID = WizardID;
            _WizardObjectID = WizardObjectID;
        }
        public int WizardID { get { return _WizardID; } }
        public int WizardObjectID { get { return _WizardObjectID; } }
    }

    /// <summary>
    /// Raised by OUCTablePrompt when all its records are marked (Checked) or unmarked.
    /// </summary>
    public class OUCTablePromptMarkUnmarkKeysEventArgs : EventArgs
    {
        private int _WizardID;
        private int _WizardTableID;
        private bool _Checked;

        public OUCTablePromptMarkUnmarkKeysEventArgs(int WizardID, int WizardTableID, bool Checked)
        {
            _WizardID = WizardID;
            _WizardTableID = WizardTableID;
            _Checked = Checked;
        }
        public int WizardID { get { return _WizardID; } }
        public int WizardTableID { get { return _WizardTableID; } }
        public bool Checked { get { return _Checked; } }
    }
}
