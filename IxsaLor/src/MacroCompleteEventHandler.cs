/*
 * Defines a handler signature that takes plain System.EventArgs, so only the sender carries
 * information.
 */
using System;

namespace IxsaLor
{
    public delegate void MacroCompleteEventHandler(object sender, EventArgs e);
}
