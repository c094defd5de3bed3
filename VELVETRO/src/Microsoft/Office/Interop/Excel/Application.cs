namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Embedded subset of the Excel Application interface: only the members the export calls.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        Workbooks Workbooks { [DispId(0x23c)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0xc5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range get_Range([MarshalAs(UnmanagedType.Struct), In] object Cell1, [Optional, MarshalAs(UnmanagedType.Struct), In] object Cell2);
        [DispId(0x12e)]
        void Quit();
    }
}
