/*
 * Models one worksheet. Name reads or renames it, Cells and UsedRange return Range objects,
 * get_Range builds a Range from one or two corner references, and Hyperlinks reaches the sheet's
 * link collection.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
    public interface _Worksheet
    {
        string Name { [DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(110)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        Range Cells { [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Range takes arguments, so C# calls get_Range directly; if Cell2 is omitted, Cell1 alone
        /// defines the range.
        /// </summary>
        [DispId(0xc5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range get_Range([MarshalAs(UnmanagedType.Struct), In] object Cell1, [Optional, MarshalAs(UnmanagedType.Struct), In] object Cell2);
        Range UsedRange { [DispId(0x19c), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        Hyperlinks Hyperlinks { [DispId(0x571)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
