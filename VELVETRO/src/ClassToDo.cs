/*
 * Declares an internal class, ClassToDo, that has no members or behavior.
 */
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Windows.Forms;
using GalmeBex;


namespace VELVETRO
{
    class ClassToDo
    {
    }
}
