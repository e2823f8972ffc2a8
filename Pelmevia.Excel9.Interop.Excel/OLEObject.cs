/*
 * Declares the Excel shape and embedded-object members that reach controls on a sheet. Shapes
 * enumerates untyped items, a Shape leads through OLEFormat to its object, and OLEObjects.Add
 * takes eleven arguments, all typed object.
 */
using System.Collections;

namespace Pelmevia.Excel9.Interop.Excel
{
    public interface Shapes : IEnumerable
    {
    }

    public interface Shape
    {
        OLEFormat OLEFormat { get; }
    }

    public interface OLEFormat
    {
        object Object { get; }
    }

    public interface OLEObject
    {
        string ProgId { get; }
        object Object { get; }
        string LinkedCell { get; set; }
        object Select(object Replace);
        object Activate();
    }

    public interface OLEObjects
    {
        OLEObject Add(object ClassType, object Filename, object Link, object DisplayAsIcon, object IconFileName,
            object IconIndex, object IconLabel, object Left, object Top, object Width, object Height);
    }
}
