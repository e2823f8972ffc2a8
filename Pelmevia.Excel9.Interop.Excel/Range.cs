/*
 * Declares the cell, font and fill members the code reads and formats. Values, formulas, sizes and
 * font settings are typed object because Excel passes variants, so reads need a cast; Range
 * enumerates untyped items.
 */
using System.Collections;

namespace Pelmevia.Excel9.Interop.Excel
{
    public interface Range : IEnumerable
    {
        int Count { get; }
        Range Cells { get; }
        Range Columns { get; }
        Range Rows { get; }
        object Value { get; set; }
        object Formula { get; set; }
        object Text { get; }
        object Left { get; }
        object Top { get; }
        object ColumnWidth { get; set; }
        object RowHeight { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        /// <summary>
        /// The method form of Excel's parameterised Address; ReferenceStyle picks A1 or R1C1.
        /// </summary>
        string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo);
        object AutoFit();
        object Delete(object Shift);
    }

    public interface Font
    {
        object Name { get; set; }
        object Size { get; set; }
        object Bold { get; set; }
        object Italic { get; set; }
        object Underline { get; set; }
        object Shadow { get; set; }
        object Strikethrough { get; set; }
        object Subscript { get; set; }
        object ColorIndex { get; set; }
    }

    public interface Interior
    {
        object ColorIndex { get; set; }
    }
}
