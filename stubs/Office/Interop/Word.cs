// Stand-in for Word's interop (Microsoft.Office.Interop.Word): the members GardaLix calls.
using System.Collections;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        Selection Selection { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
    }

    public interface Documents
    {
        int Count { get; }
    }

    public interface _Document
    {
        Shapes Shapes { get; }
        InlineShapes InlineShapes { get; }
        bool FormsDesign { get; }
        void ToggleFormsDesign();
        MailMerge MailMerge { get; }
    }

    public interface Document : _Document
    {
    }

    public interface Selection
    {
        Range Range { get; }
        InlineShapes InlineShapes { get; }
        ShapeRange ShapeRange { get; }
    }

    public interface Range
    {
        string Text { get; set; }
    }

    public interface InlineShapes : IEnumerable
    {
        int Count { get; }
        InlineShape AddOLEControl(ref object ClassType, ref object Range);
    }

    public interface InlineShape
    {
        OLEFormat OLEFormat { get; }
        float Height { get; set; }
        float Width { get; set; }
        void Activate();
    }

    public interface Shapes : IEnumerable
    {
    }

    public interface ShapeRange : IEnumerable
    {
        int Count { get; }
    }

    public interface Shape
    {
        OLEFormat OLEFormat { get; }
        float Height { get; set; }
        float Width { get; set; }
        void Activate();
    }

    public interface OLEFormat
    {
        string ProgID { get; }
        object Object { get; }
    }

    public interface MailMerge
    {
        MailMergeDataSource DataSource { get; }
    }

    public interface MailMergeDataSource
    {
        MailMergeDataFields DataFields { get; }
    }

    public interface MailMergeDataFields
    {
        int Count { get; }
        MailMergeDataField Item(ref object Index);
    }

    public interface MailMergeDataField
    {
        string Name { get; }
        string Value { get; }
    }
}
