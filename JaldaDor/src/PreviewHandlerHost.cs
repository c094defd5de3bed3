// Stand-in for the shell preview handler host (Windows COM preview handlers, which Mono does not have): an empty panel that shows no preview.
using System.Windows.Forms;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public class PreviewHandlerHost : Panel
    {
        public PreviewHandlerHost(DORVOTRO_Interface pDORVOTRO_Interface)
        {
        }

        public void Open(string FileName)
        {
        }

        public void UnloadPreviewHandler()
        {
        }
    }
}
