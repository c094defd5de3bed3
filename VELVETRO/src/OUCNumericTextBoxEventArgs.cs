/*
 * Carries one change of an OUCNumericTextBox to its subscribers: the text, the key that caused it,
 * Shift, a leave flag and the two wizard IDs. Blank text is replaced with "0", and only the text
 * can be changed after construction.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO
{
    public class OUCNumericTextBoxEventArgs: EventArgs
    {
          private string textValue;
          private bool _ButtonClicked;
          private  Keys _PressedKey;
          private bool _Shift;
          private bool _Leave;
          private int _WizardID;
          private int _WizardObjectID;
          public OUCNumericTextBoxEventArgs(string textValue, bool _ButtonClicked, Keys _PressedKey, bool _Shift,bool _Leave,int _WizardID,int _WizardObjectID)
          {
              // Text that is empty or only whitespace becomes "0". textValue must not be null,
              // because Trim is called on it.
              if (textValue.Trim() != "")
                  this.textValue = textValue;
              else
                  this.textValue = "0";
  
              this._ButtonClicked = _ButtonClicked;
              this._PressedKey = _PressedKey;
              this._Shift = _Shift;
              this._Leave = _Leave;
              this._WizardID = _WizardID;
              this._WizardObjectID = _WizardObjectID;
          }

          /// <summary>
          /// The only writable member. Every handler of one raise gets this same instance, so a
          /// value written here is seen by the handlers that run after it.
          /// </summary>
          public string NumericTextBoxValue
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
