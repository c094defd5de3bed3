// Stand-in for DevExpress.XtraReports (report layout, bands, controls, print tool, designer): holds what the code sets, renders nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum VerticalAnchorStyles { None, Top, Bottom, Both }
    public enum HorizontalAnchorStyles { None, Left, Right, Both }

    public class XRBindingCollection : List<string[]>
    {
        /// <summary>
        /// The data source argument is dropped here and only the property name, data member and
        /// format string are kept, whereas a real binding ties the control to that source and fills
        /// it when the report is built.
        /// </summary>
        public void Add(string propertyName, object dataSource, string dataMember) { Add(new[] { propertyName, dataMember, "" }); }
        public void Add(string propertyName, object dataSource, string dataMember, string formatString) { Add(new[] { propertyName, dataMember, formatString }); }
    }

    public class XRControl
    {
        public string Name = "";
        public string Text = "";
        public Font Font;
        public float WidthF = 100, HeightF = 23, LeftF, TopF;
        public bool CanGrow, Multiline;
        public Color BackColor = Color.Transparent, BorderColor = Color.Black;
        public float BorderWidth;
        public BorderSide Borders;
        public BorderDashStyle BorderDashStyle;
        public PaddingInfo Padding;
        public TextAlignment TextAlignment;
        public VerticalAnchorStyles AnchorVertical;
        public HorizontalAnchorStyles AnchorHorizontal;
        public XRBindingCollection DataBindings = new XRBindingCollection();
        public XRControlCollection Controls = new XRControlCollection();
        /// <summary>
        /// BeforePrint is never raised in this stub, since nothing is laid out or printed; a real
        /// report raises it for a control before that control is printed.
        /// </summary>
        public event PrintEventHandler BeforePrint;
        public int Height { get { return (int)HeightF; } set { HeightF = value; } }
    }

    public class XRControlCollection : List<XRControl> { }

    public class XRLabel : XRControl { }
    public class XRCheckBox : XRControl { }
    public class XRPictureBox : XRControl { public ImageAlignment ImageAlignment; }
    public class XRPageInfo : XRControl { }

    public class Band : XRControl { }
    public class DetailBand : Band { }
    public class ReportHeaderBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class ReportFooterBand : Band { }
    public class DetailReportBand : Band { public string DataMember = ""; }

    public class BandCollection : List<Band> { }

    public class XtraReport : XRControl
    {
        public object DataSource;
        public string DataMember = "";
        public BandCollection Bands = new BandCollection();
        public ParameterCollection Parameters = new ParameterCollection();
        public DevExpress.XtraPrinting.Watermark Watermark = new DevExpress.XtraPrinting.Watermark();
        public int PageWidth = 850;
        private byte[] layout = new byte[0];

        /// <summary>
        /// LoadLayout only keeps the stream's bytes and builds no bands, controls or parameters
        /// from them, unlike the real report, which restores its layout from the stream.
        /// </summary>
        public void LoadLayout(Stream stream) { MemoryStream ms = new MemoryStream(); stream.CopyTo(ms); layout = ms.ToArray(); }
        /// <summary>
        /// SaveLayout writes back the bytes last loaded, or nothing if none were loaded, not a
        /// layout made from the report's current bands and controls as the real report does.
        /// </summary>
        public void SaveLayout(Stream stream) { stream.Write(layout, 0, layout.Length); }
        /// <summary>
        /// The loadState argument is ignored, and the report gets no bands or controls from the
        /// stream.
        /// </summary>
        public static XtraReport FromStream(Stream stream, bool loadState) { XtraReport report = new XtraReport(); report.LoadLayout(stream); return report; }
        /// <summary>No report is being printed, so there is no current row.</summary>
        public object GetCurrentColumnValue(string columnName) { return null; }
    }

    /// <summary>The preview and printing are not served: the calls return at once.</summary>
    public class ReportPrintTool
    {
        public XtraReport Report;
        public Form PreviewForm = new Form();
        public PrintingSystem PrintingSystem = new PrintingSystem();
        public ReportPrintTool(XtraReport report) { Report = report; }
        public void ShowPreview() { }
        public void ShowPreviewDialog() { }
        public void Print() { }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name = "";
        public object Value;
        public bool Visible = true;
    }

    public class ParameterCollection : List<Parameter> { }
}

namespace DevExpress.XtraReports.UserDesigner
{
    using DevExpress.XtraReports.UI;

    public enum ReportCommand { None, SaveFile, SaveFileAs }
    public enum ReportState { None, Opening, Opened, Changed, Saved, Closing }

    public interface ICommandHandler
    {
        void HandleCommand(ReportCommand command, object[] args);
        bool CanHandleCommand(ReportCommand command, ref bool useNextHandler);
    }

    public class DesignerLoadedEventArgs : EventArgs { }
    public delegate void DesignerLoadedEventHandler(object sender, DesignerLoadedEventArgs e);

    public class XRDesignPanel
    {
        public XtraReport Report;
        public ReportState ReportState;
        public void CloseReport() { Report = null; ReportState = ReportState.Closing; }
    }

    public class XRDesignMdiController
    {
        public event DesignerLoadedEventHandler DesignPanelLoaded;
        public XRDesignPanel ActiveDesignPanel;
        private List<ICommandHandler> handlers = new List<ICommandHandler>();
        /// <summary>
        /// Handlers are only stored and never asked, so SaveFile and SaveFileAs commands reach none
        /// of them, whereas the real designer passes its commands to the handlers added here.
        /// </summary>
        public void AddCommandHandler(ICommandHandler handler) { handlers.Add(handler); }
        public void OpenReport(XtraReport report)
        {
            ActiveDesignPanel = new XRDesignPanel { Report = report, ReportState = ReportState.Opened };
            if (DesignPanelLoaded != null) DesignPanelLoaded(ActiveDesignPanel, new DesignerLoadedEventArgs());
        }
    }

    /// <summary>The designer window: an empty form, the report designer is not served.</summary>
    public class XRDesignForm : Form
    {
        public XRDesignMdiController DesignMdiController = new XRDesignMdiController();
    }
}

namespace DevExpress.XtraReports { internal static class StandInNamespace { } }
namespace DevExpress.XtraReports.Native { internal static class StandInNamespace { } }
namespace DevExpress.XtraReports.Extensions { internal static class StandInNamespace { } }
namespace DevExpress.XtraReports.UserDesigner.Native { internal static class StandInNamespace { } }
namespace DevExpress.Data { internal static class StandInNamespace { } }
namespace DevExpress.Data.Browsing { internal static class StandInNamespace { } }
namespace DevExpress.Data.Design { internal static class StandInNamespace { } }
namespace DevExpress.Data.Filtering { internal static class StandInNamespace { } }
namespace DevExpress.Utils { internal static class StandInNamespace { } }
