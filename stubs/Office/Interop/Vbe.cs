// Stands in for the VBA editor's interop (Microsoft.Vbe.Interop): the members GardaLix calls.
using System.Collections;

namespace Microsoft.Vbe.Interop
{
    public enum vbext_ProcKind
    {
        vbext_pk_Proc = 0,
        vbext_pk_Let = 1,
        vbext_pk_Set = 2,
        vbext_pk_Get = 3,
    }

    public enum vbext_ComponentType
    {
        vbext_ct_StdModule = 1,
    }

    public interface VBE
    {
        VBProject ActiveVBProject { get; }
    }

    public interface VBProject
    {
        VBComponents VBComponents { get; }
        References References { get; }
    }

    public interface VBComponents : IEnumerable
    {
        VBComponent Add(vbext_ComponentType ComponentType);
    }

    public interface VBComponent
    {
        CodeModule CodeModule { get; }
        VBE VBE { get; }
    }

    public interface CodeModule
    {
        int CountOfLines { get; }
        string get_ProcOfLine(int Line, out vbext_ProcKind ProcKind);
        int get_ProcCountLines(string ProcName, vbext_ProcKind ProcKind);
        void DeleteLines(int StartLine, int Count);
        void AddFromString(string String);
    }

    public interface References : IEnumerable
    {
        Reference AddFromFile(string FileName);
    }

    public interface Reference
    {
        string FullPath { get; }
    }
}
