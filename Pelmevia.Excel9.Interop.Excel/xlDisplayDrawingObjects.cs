/*
 * Three ways to show drawing objects: shapes, placeholders, or hidden.
 */
namespace Pelmevia.Excel9.Interop.Excel
{
    public enum xlDisplayDrawingObjects
    {
        xlDisplayShapes = -4104,
        xlHide = 3,
        xlPlaceholders = 2,
    }
}
