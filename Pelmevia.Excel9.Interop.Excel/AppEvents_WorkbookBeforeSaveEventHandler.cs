/*
 * Signature for a workbook before-save callback; Cancel is passed by reference, so a handler's
 * assignment flows back to the caller.
 */
namespace Pelmevia.Excel9.Interop.Excel {
    using System.Runtime.InteropServices;
    
    
    [ComVisible(false)]
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In()] bool SaveAsUI, [In()] ref bool Cancel);
}
