/*
 * Models Excel's collection of open workbooks, the starting point for reaching any sheet. Add
 * creates a workbook, optionally from a template, and Open loads one from Filename; both return
 * the resulting Workbook.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// If Template is left out, a missing value is passed and Excel creates a new workbook with
        /// its default sheets.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xb5), LCIDConversion(1)]
        Workbook Add([MarshalAs(UnmanagedType.Struct), Optional, In] object Template);
        /// <summary>
        /// Only Filename is required and any of the fourteen optional arguments can be skipped;
        /// LCIDConversion(15) places the locale id after CorruptLoad, the fifteenth argument.
        /// </summary>
        [DispId(0x783), LCIDConversion(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [Optional, MarshalAs(UnmanagedType.Struct), In] object UpdateLinks, [Optional, MarshalAs(UnmanagedType.Struct), In] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Format, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, MarshalAs(UnmanagedType.Struct), In] object WriteResPassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [Optional, MarshalAs(UnmanagedType.Struct), In] object Origin, [Optional, MarshalAs(UnmanagedType.Struct), In] object Delimiter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Editable, [Optional, MarshalAs(UnmanagedType.Struct), In] object Notify, [In, MarshalAs(UnmanagedType.Struct), Optional] object Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [Optional, MarshalAs(UnmanagedType.Struct), In] object Local, [MarshalAs(UnmanagedType.Struct), In, Optional] object CorruptLoad);
    }
}
