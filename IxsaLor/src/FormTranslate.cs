using System.Windows.Forms;
using OA_InterfaceOptions;

namespace IxsaLor
{
    /// <summary>
    /// Translates StringForTranslate by the dictionary of DictionaryDLLName: the caller reads the
    /// translation from Text and disposes the form without showing it.
    /// </summary>
    public class FormTranslate : Form
    {
        public FormTranslate(DORVOTRO_Interface pDORVOTRO_Interface, string StringForTranslate, string DictionaryDLLName)
        {
            VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
            this.Text = MyVELVETRO_Tools.TranslateString(StringForTranslate, pDORVOTRO_Interface, DictionaryDLLName);
        }
    }
}
