/*
 * Defines the handler signature that receives a sender plus a CallMacroEvaluateArgs payload.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace IxsaLor
{
    public delegate void CallMacroEvaluateEventHandler(object sender, CallMacroEvaluateArgs e);
}
