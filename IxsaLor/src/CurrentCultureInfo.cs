using System.Windows.Forms;

namespace IxsaLor
{
    /// <summary>
    /// The keyboard input language at the time a macro starts, handed on to the macro's
    /// Interface and Wizard; empty when it can not be read.
    /// </summary>
    public static class CurrentCultureInfo
    {
        public static string InputLangName = "";

        public static void GetKeyboardLayoutIdAtTime()
        {
            try
            {
                InputLangName = InputLanguage.CurrentInputLanguage.Culture.Name;
            }
            catch
            {
                InputLangName = "";
            }
        }
    }
}
