/*
 * Two positions, at top and at bottom, numbered 1 and 2.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
    public enum xLSubtototalLocationType
    {
        xlAtTop = 1,
        xlAtBottom = 2,
    }
}
