/*
 * Defines the handler signature that receives a sender plus a VBSEvaluateArgs payload.
 */
namespace IxsaLor
{
    public delegate void VBSEvaluateEventHandler(object sender, VBSEvaluateArgs e);
}
