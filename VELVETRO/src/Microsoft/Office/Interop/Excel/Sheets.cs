/*
 * Models a workbook's sheet collection. Count gives its size, the indexer and get__Default each
 * return one sheet as a late-bound object, and Add inserts new sheets relative to Before or After.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [TypeIdentifier, ComImport, Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(4) makes the runtime pass the locale id after the fourth argument, Type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [LCIDConversion(4), DispId(0xb5)]
        object Add([Optional, MarshalAs(UnmanagedType.Struct), In] object Before, [Optional, In, MarshalAs(UnmanagedType.Struct)] object After, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Count, [MarshalAs(UnmanagedType.Struct), In, Optional] object Type);
        int Count { [DispId(0x76)] get; }
        dynamic this[[MarshalAs(UnmanagedType.Struct), In] object Index] { [DispId(170)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0), SpecialName]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get__Default([MarshalAs(UnmanagedType.Struct), In] object Index);
    }
}
