/*
 * Signature for a workbook-deactivate callback, which receives the workbook marshaled as a COM
 * interface.
 */
namespace Pelmevia.Excel9.Interop.Excel {
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void AppEvents_WorkbookDeactivateEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
