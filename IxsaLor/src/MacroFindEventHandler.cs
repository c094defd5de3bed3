/*
 * Defines the handler signature that receives a sender plus a MacroFindArgs payload.
 */
using System.Windows.Forms;

namespace IxsaLor
{
    public delegate void MacroFindEventHandler(object sender, MacroFindArgs e);
}
