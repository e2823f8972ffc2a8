/*
 * Signature for a workbook-open callback, which receives the opened workbook marshaled as a COM
 * interface.
 */
namespace Pelmevia.Excel9.Interop.Excel {
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void AppEvents_WorkbookOpenEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
