/*
 * Carries one change notification from OUCComboButton to its handlers: the text, the key that
 * caused it, and flags for button, Shift, Leave and whether rows are wanted. ComboList holds the
 * control's own table, so rows a handler adds are what the control and its list window see.
 */
using System;

namespace VELVETRO {

  public class OUCComboButtonEventArgs : System.EventArgs
  {
    public OUCComboButtonEventArgs(string textValue, bool _ButtonClicked, bool FillComboList, System.Data.DataTable ComboList, System.Windows.Forms.Keys _PressedKey, bool _Shift, bool _Leave, int _WizardID, int _WizardObjectID)
    {
        // Line breaks are removed, so "ab\r\ncd" arrives as "abcd".
        _textValue = textValue.Replace("\r", "").Replace("\n", "");
        this._ButtonClicked = _ButtonClicked;
        this._PressedKey = _PressedKey;
        this._Shift = _Shift;
        this._Leave = _Leave;
        _FillComboList = FillComboList;
        // Only the reference is stored, so a handler filling this table fills the control's
        // Combolist.
        _ComboList = ComboList;
        this._WizardID = _WizardID;
        this._WizardObjectID = _WizardObjectID;
    }


    private string _textValue;
    private bool _ButtonClicked;
    private System.Windows.Forms.Keys _PressedKey;
    private bool _Shift;
    private bool _Leave;
    private bool _FillComboList;
    private System.Data.DataTable _ComboList;
    private int _WizardID;
    private int _WizardObjectID;

    public string ComboBoxValue
    {
      get { return _textValue; }
        set {_textValue= value;}
    }

    public bool ButtonClicked
    {
        get { return _ButtonClicked; }
        
    }

    public System.Windows.Forms.Keys PressedKey
    {
        get { return _PressedKey; }
    }

    public Boolean Shift
    {
        get { return _Shift; }
    }

    /// <summary>
    /// True only for the commits raised from the control's Leave handler.
    /// </summary>
    public Boolean Leave
    {
        get { return _Leave; }
    }

    /// <summary>
    /// Set true by the control when it expects handlers to fill ComboList: on typed text, and on
    /// Down while the list is hidden.
    /// </summary>
    public Boolean FillComboListValueNeeded
    {
        get { return _FillComboList; }
    }

    public System.Data.DataTable ComboList
    {
        get { return _ComboList; }
    }

    public int WizardID
    {
        get { return _WizardID; }
    }

    public int WizardObjectID
    {
        get { return _WizardObjectID; }
    }
  }
}
