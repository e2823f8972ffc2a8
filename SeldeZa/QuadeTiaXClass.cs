/*
 * Declares a runtime-callable wrapper class for a COM barcode control. Because the class is
 * ComImport with a Guid, constructing it creates the registered COM object, and each extern method
 * or property call is routed to that object under the DispId it carries. With
 * ClassInterfaceType.None the wrapper adds no class interface of its own: callers reach the
 * control through _DQuadeTiaX, QuadeTiaX and the event interface, and events arrive from the
 * _DQuadeTiaXEvents source interface.
 */
namespace SeldeZa
{

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// new QuadeTiaXClass() asks COM for the class with this Guid; if that class is not registered,
    /// construction throws a COMException with REGDB_E_CLASSNOTREG.
    /// </summary>
    [Guid("C6468E88-B328-4AA1-B1BD-351439BADCC6")]
    [ComSourceInterfaces("SeldeZa._DQuadeTiaXEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class QuadeTiaXClass : _DQuadeTiaX, QuadeTiaX, _DQuadeTiaXEvents_Event
    {

        /// <summary>
        /// DispIds -552, -501 and -513 are the standard OLE ids for AboutBox, BackColor and
        /// ForeColor, so containers find these members without knowing the control.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern uint GetNumSymbologies();

        /// <summary>
        /// MarshalAs BStr turns the returned COM BSTR into a .NET string and frees the BSTR; the
        /// other string returns work the same way.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSymName(uint nSym);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern uint GetPtSize();

        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern uint GetRelativeRes();

        /// <summary>
        /// A bool return crosses COM as VARIANT_BOOL, where true is -1 and false is 0.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SelectSymByName([MarshalAs(UnmanagedType.BStr)] string SymName);

        /// <summary>
        /// FHidden asks tools such as object browsers not to list this method.
        /// </summary>
        [DispId(14)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetBarcodeInfo(ref byte bcInfo, int lBuff);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void InvalidateBarcode();

        [DispId(48)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetRelativeRes(uint __MIDL_0010);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool CopyToClipboard(int bReset);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UIActive();

        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Activate();

        [DispId(60)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool PointInBarcode(uint x, uint y);

        [DispId(61)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetBarcodeWidth(float __MIDL_0011);

        [DispId(62)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTransString();

        [DispId(63)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFontFaceName();

        [DispId(1)]
        public virtual extern string Value { get; set; }

        [DispId(2)]
        public virtual extern short Symbology { get; set; }

        [DispId(3)]
        public virtual extern short CheckSum { get; set; }

        [DispId(4)]
        public virtual extern bool CheckDigit { get; set; }

        [DispId(5)]
        public virtual extern bool ShwChkDigit { get; set; }

        [DispId(6)]
        public virtual extern short Caption { get; set; }

        [DispId(7)]
        public virtual extern short CaptionPtSize { get; set; }

        [DispId(8)]
        public virtual extern uint CaptionColor { get; set; }

        /// <summary>
        /// Colors are OLE_COLOR values laid out as 0x00BBGGRR: pure red is 0x000000FF and pure blue
        /// is 0x00FF0000, while a set high bit names a system color instead.
        /// </summary>
        [DispId(-501)]
        public virtual extern uint BackColor { get; set; }

        [DispId(-513)]
        public virtual extern uint ForeColor { get; set; }

        [DispId(16)]
        public virtual extern short Size { get; set; }

        [DispId(17)]
        public virtual extern short Resolution { get; set; }

        /// <summary>
        /// BarWidth, DrawnWidth and DrawnHeight have no setter, so they can only be read.
        /// </summary>
        [DispId(18)]
        public virtual extern float BarWidth { get; }

        [DispId(19)]
        public virtual extern float DrawnWidth { get; }

        [DispId(20)]
        public virtual extern float DrawnHeight { get; }

        [DispId(21)]
        public virtual extern uint dwReserved { get; set; }

        [DispId(22)]
        public virtual extern string sLink { get; set; }

        [DispId(23)]
        public virtual extern bool bExternalCreate { get; set; }

        [DispId(24)]
        public virtual extern bool bCaptionCanChange { get; }

        [DispId(25)]
        public virtual extern bool bCKDigitCanChange { get; }

        [DispId(26)]
        public virtual extern bool bShwCKDigitCanChange { get; }

        [DispId(27)]
        public virtual extern bool bSizeCanChange { get; }

        [DispId(28)]
        public virtual extern bool bDensityCanChange { get; }

    }
}
