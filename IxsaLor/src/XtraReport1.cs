using DevExpress.XtraReports.UI;

namespace IxsaLor
{
    /// <summary>
    /// The empty report layout the report designer starts from when a macro has no layout yet.
    /// </summary>
    public class XtraReport1 : XtraReport
    {
    }
}
