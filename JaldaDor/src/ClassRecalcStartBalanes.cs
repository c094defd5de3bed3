/*
 * Re-applies the database's stored start date to itself during construction. A confirmation check
 * through the tools helper gates the work. The current date is then read and written back with
 * both flags set, and a failure shows an error message. Dispose releases the four helpers
 * afterwards.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using SolteLix;

namespace JaldaDor
{
    public class ClassRecalcStartBalanes
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        private StartBalances MyStartBalances = new StartBalances();
        /// <summary>
        /// Releases the four helpers created by the field initializers and clears their references.
        /// </summary>
        public void Dispose()
        {
            MyVELVETRO_Tools.Dispose();
            MyVELVETRO_Tools = null;
            MyDORVOTRO_Tools.Dispose();
            MyDORVOTRO_Tools = null;
            MyJaldaDorTools.Dispose();
            MyJaldaDorTools = null;
            MyStartBalances.Dispose();
            MyStartBalances = null;
        }
        public ClassRecalcStartBalanes(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            Assembly MyAssembly = typeof(ClassRecalcStartBalanes).Assembly;
            ResourceManager JaldaDorResourceManager = new ResourceManager("JaldaDor.Dictionary", MyAssembly);
            // Everything below runs only when this check returns true.
            if (MyJaldaDorTools.MessageStartBalanceChanging(false, pDORVOTRO_Interface, pActiveDatabase, JaldaDorResourceManager))
            {
                Cursor.Current = Cursors.WaitCursor;
                // This value is passed straight back below, so the stored start date keeps its
                // value.
                DateTime OldDateValue = MyStartBalances.GetStartDate(pActiveDatabase);
                if (!MyStartBalances.SetStartDate(OldDateValue, true, true, pActiveDatabase))
                {
                    // The wait cursor is reset before the error box appears, so the pointer is not
                    // busy while the message is read.
                    Cursor.Current = Cursors.Default;
                    MyVELVETRO_Tools.ShowErrorMessage(pDORVOTRO_Interface, pActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                }
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
