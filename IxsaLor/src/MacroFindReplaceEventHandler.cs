/*
 * Defines the handler signature that receives a sender plus a MacroFindReplaceArgs payload.
 */
using System.Windows.Forms;

namespace IxsaLor
{
    public delegate void MacroFindReplaceEventHandler(object sender, MacroFindReplaceArgs e);
}
