/*
 * Defines the 7.0.0.10101 upgrade step, which does no work and always reports success.
 */
using VELVETRO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        bool UpgradeTo_7_0_0_10101()
        {

            return true;
        }
    }
}
