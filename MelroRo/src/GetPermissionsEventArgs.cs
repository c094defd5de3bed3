using System;

namespace MelroRo
{
    /// <summary>
    /// Event data of GetPermissionsEventHandler; no caller reads a value from it.
    /// </summary>
    public class GetPermissionsEventArgs : EventArgs
    {
    }
}
