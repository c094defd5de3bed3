/*
 * Immutable arguments for OUCComboBoxPromptChanged: the two wizard ids of the sending prompt, the
 * selected index as Value, whether Shift was held, and the combo text, all fixed in the
 * constructor.
 */
using System;

namespace VELVETRO
{
    public class OUCComboBoxPromptEventArgs : EventArgs
    {
        private string _ComboText;
        private bool _ShiftPress;
        private int _WizardID;
        private int _WizardObjectID;
        private int _Value;

        public OUCComboBoxPromptEventArgs(int _WizardID, int _WizardObjectID, int Value, bool ShiftPress, string ComboText)
        {
            this._WizardID = _WizardID;
            this._WizardObjectID = _WizardObjectID;
            // Value holds the inner combo's SelectedIndex, not the item text; -1 means that no
            // item is selected.
            this._Value = Value;
            this._ShiftPress = ShiftPress;
            this._ComboText = ComboText;
        }
        public int WizardID
        {
            get { return _WizardID; }
        }
        public int WizardObjectID
        {
            get { return _WizardObjectID; }
        }
        public int Value
        {
            get { return _Value; }
        }
        public bool ShiftPress
        {
            get { return _ShiftPress; }
        }

        public string ComboText
        {
            get { return _ComboText; }
        }
    }
}
