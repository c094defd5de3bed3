namespace MelroRo
{
    /// <summary>
    /// Error numbers that DataBase adds when the system and database versions differ.
    /// </summary>
    public enum ErrorNumbersCodes
    {
        SystemVersionIsMore = 51197,
        DatabaseVersionIsMore = 51198
    }
}
