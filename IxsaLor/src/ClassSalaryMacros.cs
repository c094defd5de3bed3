/*
 * Opens a non-modal macros form that lists macros of type 4 or children of the macro named Salary,
 * with "[Macro type]=0 OR [Macro type]=4" as a further filter string; it always uses
 * OAFormShowModeENUM.Show, whatever pOAFormShowMode is.
 */
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;

namespace IxsaLor
{
    #region ==================== Class ClassSalaryMacros ====================
    public class ClassSalaryMacros
    {
        #region Constructors

        public ClassSalaryMacros(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, ORIS_Interface pORIS_Interface)
        {
            FormMacros MyFormMacros = new FormMacros(OAFormShowModeENUM.Show, pActiveDatabase, pORIS_Interface, "", "[Macro type]=4 OR [ParentID] IN (SELECT [OA_MacrosID] FROM [OA_Macros] WHERE [Name]='Salary')", "", "[Macro type]=0 OR [Macro type]=4");
            MyFormMacros.Show();
        }

        #endregion
    }
    #endregion
}
