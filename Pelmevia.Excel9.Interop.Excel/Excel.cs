/*
 * Declares, with no bodies, the Excel application, workbook, worksheet and add-in members the code
 * reaches. ActiveSheet, Selection and OLEObjects return plain objects, and AddIns enumerates
 * untyped items, so callers cast each result; Worksheet adds nothing to _Worksheet.
 */
using System.Collections;

namespace Pelmevia.Excel9.Interop.Excel
{
    public interface _Application
    {
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        object ActiveSheet { get; }
        Range ActiveCell { get; }
        object Selection { get; }
        string Version { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        AddIns AddIns { get; }
        void SendKeys(object Keys, object Wait);
    }

    public interface Workbooks
    {
        int Count { get; }
    }

    public interface Workbook
    {
        Microsoft.Vbe.Interop.VBProject VBProject { get; }
    }

    public interface _Worksheet
    {
        Shapes Shapes { get; }
        object OLEObjects(object Index);
    }

    public interface Worksheet : _Worksheet
    {
    }

    public interface AddIns : IEnumerable
    {
    }

    public interface AddIn
    {
        string Title { get; }
        bool Installed { get; }
    }
}
