using System.Data.SqlClient;

namespace GalmeBex
{
    /// <summary>
    /// Implicit values are 0, 1, 2, so SingleCurrency is the default and reordering changes the
    /// numbers.
    /// </summary>
    public enum LicenseTypeENUM
    {
        LicenseTypeENUM_SingleCurrency,
        LicenseTypeENUM_MultyCurrency,
        LicenseTypeENUM_DualRegisterCurrency,
    }
}
