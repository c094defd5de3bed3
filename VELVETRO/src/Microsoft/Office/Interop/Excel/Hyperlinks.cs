/*
 * Exposes Excel's hyperlink collection, which a worksheet's Hyperlinks property returns, as a
 * dispatch interface; its Add call goes through IDispatch by dispatch id.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [TypeIdentifier, ComImport, DefaultMember("_Default"), Guid("00024430-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Hyperlinks : IEnumerable
    {
        /// <summary>
        /// Anchor and Address are required, the three text arguments may be left out, and the new
        /// hyperlink comes back as an untyped object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xb5), MethodImpl(MethodImplOptions.PreserveSig)]
        object Add([MarshalAs(UnmanagedType.IDispatch), In] object Anchor, [In, MarshalAs(UnmanagedType.BStr)] string Address, [Optional, MarshalAs(UnmanagedType.Struct), In] object SubAddress, [MarshalAs(UnmanagedType.Struct), Optional, In] object ScreenTip, [MarshalAs(UnmanagedType.Struct), Optional, In] object TextToDisplay);
    }
}
