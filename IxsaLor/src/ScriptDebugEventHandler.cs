/*
 * Defines the handler signature that receives a sender plus a ScriptDebugArgs payload.
 */
namespace IxsaLor
{
    public delegate void ScriptDebugEventHandler(object sender, ScriptDebugArgs e);
}
