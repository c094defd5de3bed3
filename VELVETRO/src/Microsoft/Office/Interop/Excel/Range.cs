/*
 * Describes an Excel cell range as a dispatch interface. Cells come from the two-argument default
 * indexer, values move through Value, Value2 or that indexer, and Rows yields another Range. Calls
 * are routed by dispatch id, so each id must match Excel's.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// Both indexes are optional and the result is dynamic, so Cells[2, 3] returns a cell whose
        /// members resolve only at run time.
        /// </summary>
        [IndexerName("_Default")]
        dynamic this[[MarshalAs(UnmanagedType.Struct), Optional, In] object RowIndex, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ColumnIndex] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)] [param: MarshalAs(UnmanagedType.Struct), Optional, In] set; }
        object NumberFormat { [DispId(0xc1)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(0xc1)] [param: MarshalAs(UnmanagedType.Struct), In] set; }
        Range Rows { [DispId(0x102), MethodImpl(MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Value takes an argument, so C# sees it as get_Value and set_Value; pass an
        /// XlRangeValueDataType or omit it.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig), SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([MarshalAs(UnmanagedType.Struct), Optional, In] object RangeValueDataType);
        [DispId(6), SpecialName, MethodImpl(MethodImplOptions.PreserveSig)]
        void set_Value([MarshalAs(UnmanagedType.Struct), Optional, In] object RangeValueDataType, [MarshalAs(UnmanagedType.Struct), Optional, In] object value);
        object Value2 { [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x56c)] [param: In, MarshalAs(UnmanagedType.Struct)] set; [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x56c)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
