/*
 * Carries one debug step to ScriptDebugEvent subscribers: the value just saved and its source
 * line, both read-only, plus a Cancel flag a handler can set, which Tables.SaveVariableValue
 * returns to its caller.
 */
using System;

namespace IxsaLor
{
  public class ScriptDebugArgs : System.EventArgs
  {

    private bool _cancel;
    private string _Result;
    private int _SounrseLine;
    public ScriptDebugArgs(bool Cancel, string Result, int SounrseLine)
    {
      this._cancel = Cancel;
      _Result = Result;
      _SounrseLine = SounrseLine;
    }

    public bool Cancel
    {
      set
      {
        _cancel = value;
      }
      get
      {
        return _cancel;
      }
    }
    public string Result
    {
      get
      {
        return _Result;
      }
    }
    public int SounrseLine
    {
      get
      {
        return _SounrseLine;
      }
    }

  }
}
