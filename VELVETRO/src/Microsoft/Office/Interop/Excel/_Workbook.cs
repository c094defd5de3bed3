/*
 * Models one open workbook. Sheets and Worksheets each return a Sheets collection, Save writes to
 * the current file, SaveAs writes under a new name or format, and Close ends the workbook,
 * optionally saving it first.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [Guid("000208DA-0000-0000-C000-000000000046"), ComImport, TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion(3) puts the locale id after RouteWorkbook, and all three arguments may be
        /// omitted.
        /// </summary>
        [DispId(0x115), LCIDConversion(3)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [MarshalAs(UnmanagedType.Struct), Optional, In] object Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
        [DispId(0x11b), LCIDConversion(0)]
        void Save();
        Sheets Sheets { [DispId(0x1e5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        Sheets Worksheets { [DispId(0x1ee)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Of the twelve arguments only AccessMode is a typed enum rather than a Variant, so it is
        /// passed as its integer value, with xlNoChange as the default; LCIDConversion(12) appends
        /// the locale id after Local.
        /// </summary>
        [DispId(0x785), LCIDConversion(12)]
        void SaveAs([MarshalAs(UnmanagedType.Struct), In, Optional] object Filename, [In, MarshalAs(UnmanagedType.Struct), Optional] object FileFormat, [MarshalAs(UnmanagedType.Struct), In, Optional] object Password, [Optional, MarshalAs(UnmanagedType.Struct), In] object WriteResPassword, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [MarshalAs(UnmanagedType.Struct), Optional, In] object CreateBackup, [Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange), In] XlSaveAsAccessMode AccessMode, [In, MarshalAs(UnmanagedType.Struct), Optional] object ConflictResolution, [Optional, MarshalAs(UnmanagedType.Struct), In] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [MarshalAs(UnmanagedType.Struct), In, Optional] object TextVisualLayout, [MarshalAs(UnmanagedType.Struct), Optional, In] object Local);
    }
}
