namespace MelroRo
{
    /// <summary>
    /// Organization type of a new database, as stored in OA_Parameters.DatabaseType and listed in
    /// FormParameters: 0 Entrepreneurial, 1 Public, 2 Microfinance.
    /// </summary>
    public enum OrganizationTypeENUM
    {
        Entrepreneurial = 0,
        Government = 1,
        Microfinance = 2
    }
}
