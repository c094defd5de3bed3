/*
 * Error record whose string fields all start as empty strings rather than null; ErrorNumber and
 * ErrorPointer are plain ints and start at zero, so an unset error number reads as 0.
 */
namespace OAWebAPI.Models
{
    public class Error
    {
        public Error()
        {
            Description = "";
            Comment = "";
            Command = "";
            ErrorType = "";
            Source = "";
            Class = "";
            EntryPoint = "";
            ResourceDLL_ForTranslation = "";
        }
        public int ErrorNumber { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string Command { get; set; }
        public string ErrorType { get; set; }
        public string Source { get; set; }
        public string Class { get; set; }
        public string EntryPoint { get; set; }
        public string ResourceDLL_ForTranslation { get; set; }
        public int ErrorPointer { get; set; }
    }
}
