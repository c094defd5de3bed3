using System.Data.SqlServerCe;

namespace OA_InterfaceOptions
{
    public partial class DORVOTRO_Interface
    {
        /// <summary>
        /// The local interface database (settings, styles, filters) opened by ClassInterfaceDB.
        /// </summary>
        public SqlCeConnection InterfaceDBConnection;
    }
}
