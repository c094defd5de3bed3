/*
 * Selects the format in which Range.get_Value and set_Value read or write data; Excel receives the
 * numeric values, not the declaration order.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlRangeValueDataType")]
    public enum XlRangeValueDataType
    {
        xlRangeValueDefault = 10,
        xlRangeValueMSPersistXML = 12,
        xlRangeValueXMLSpreadsheet = 11
    }
}
