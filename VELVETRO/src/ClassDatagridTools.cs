/*
 * Adds an extension method that sets a DataGridView's non-public DoubleBuffered property through
 * reflection, because the control does not expose it publicly.
 */
using System;
using System.Windows.Forms;
namespace VELVETRO
{
   public static class ClassDatagridTools
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
    
}
