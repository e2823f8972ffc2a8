/*
 * Signature for a new-sheet callback; the sheet arrives untyped, marshaled as IDispatch, so
 * handlers must cast it.
 */
namespace Pelmevia.Excel9.Interop.Excel {
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void AppEvents_WorkbookNewSheetEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In()] [MarshalAs(UnmanagedType.IDispatch)] object Sh);
}
