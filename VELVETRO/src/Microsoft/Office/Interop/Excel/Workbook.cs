namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Embedded Excel Workbook coclass interface: the members are those of _Workbook.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.Workbook")]
    public interface Workbook : _Workbook
    {
    }

    /// <summary>
    /// Embedded Excel Worksheet coclass interface: the members are those of _Worksheet.
    /// </summary>
    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.Worksheet")]
    public interface Worksheet : _Worksheet
    {
    }
}
