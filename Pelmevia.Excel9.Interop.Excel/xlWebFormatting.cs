/*
 * Three web formatting choices numbered 1 to 3: all, RTF, none.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
    public enum xlWebFormatting
    {
        xlWebFormattingAll = 1,
        xlWebFormattingRTF = 2,
        xlWebFormattingNone = 3,
    }
}
