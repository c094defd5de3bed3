using System;

namespace IxsaLor
{
    /// <summary>
    /// Event data of VariableAndCommandTextBoxButtonKeyPressEventHandler; no caller reads a value
    /// from it.
    /// </summary>
    public class VariableAndCommandTextBoxButtonKeyPressEventArgs : EventArgs
    {
    }
}
