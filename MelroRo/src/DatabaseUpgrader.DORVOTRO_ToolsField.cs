/*
 * Gives every DatabaseUpgrader part one GalmeBex.DORVOTRO_Tools instance, created with each
 * upgrader.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    }
}
