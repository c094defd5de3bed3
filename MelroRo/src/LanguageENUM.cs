namespace MelroRo
{
    /// <summary>
    /// Language of the initial data, as stored in OA_Parameters.DatabaseLanguage and listed in
    /// FormParameters: 0 Georgian, 1 English, 2 Russian.
    /// </summary>
    public enum LanguageENUM
    {
        Georgian = 0,
        English = 1,
        Russian = 2
    }
}
