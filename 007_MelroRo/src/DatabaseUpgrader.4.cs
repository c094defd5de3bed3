using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Supplies the connections, transactions and timeout used by every SQL command in these
        /// steps.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools;
    }
}
