/*
 * Constructing an OwnerCaller creates a FormOwner from the given show mode, database and interface
 * objects, then shows it.
 */
using System.Windows.Forms;

namespace JaldaDor
{
    public class OwnerCaller
    {
        /// <summary>
        /// Конструктор вызывающего  класса
        /// </summary>
        public OwnerCaller(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The constructor passes its arguments through unchanged and keeps no reference to the
            // form.
            FormOwner fo = new FormOwner(pOAFormShowMode, pActiveDatabase, pORIS_Interface);
            fo.Show();
        }
    }
}
