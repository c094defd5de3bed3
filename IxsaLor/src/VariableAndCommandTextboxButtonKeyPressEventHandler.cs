/*
 * Defines the handler signature that receives a sender plus a
 * VariableAndCommandTextBoxButtonKeyPressEventArgs payload.
 */
using System.Windows.Forms;

namespace IxsaLor
{
    public delegate void VariableAndCommandTextBoxButtonKeyPressEventHandler(object sender, VariableAndCommandTextBoxButtonKeyPressEventArgs e);
}
