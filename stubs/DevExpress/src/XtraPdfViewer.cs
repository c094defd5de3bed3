// Stand-in for DevExpress.XtraPdfViewer (PDF viewer control): an empty control that takes the document and shows nothing.
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfNavigationPaneVisibility { Default, Visible, Hidden, Collapsed, Expanded }
    public enum PdfZoomMode { Custom, ActualSize, PageLevel, FitToWidth, FitToVisible }

    public class PdfViewer : Control
    {
        public PdfNavigationPaneVisibility NavigationPaneInitialVisibility;
        public PdfZoomMode ZoomMode;
        public void LoadDocument(Stream stream) { }
    }
}

namespace DevExpress.XtraPdfViewer.Printing { internal static class StandInNamespace { } }
