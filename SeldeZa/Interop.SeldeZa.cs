/*
 * Declares the managed COM interop surface for a COM control: a dispatch interface whose methods
 * and properties are called late-bound by DispId, a coclass interface that joins it with an event
 * interface, and the sink and event-declaration types tied to its connection point. Callers create
 * the control through QuadeTiaX and call the _DQuadeTiaX members on it. The sink helper implements
 * _DQuadeTiaXEvents and keeps the cookie of its connection. Both event interfaces declare no
 * members, so no event callbacks are exposed.
 */
namespace SeldeZa
{

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Connection-point sink for _DQuadeTiaXEvents. m_dwCookie holds the advise cookie so the
    /// same connection can be unadvised later.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DQuadeTiaXEvents_SinkHelper : _DQuadeTiaXEvents
    {
        public int m_dwCookie;
        /// <summary>
        /// Being internal, only code in this assembly can construct a sink.
        /// </summary>
        internal _DQuadeTiaXEvents_SinkHelper()
        {
            // The cookie starts at zero, before any connection has stored a value in it.
            m_dwCookie = 0;
        }
    }


    /// <summary>
    /// As an IDispatch-only interface, every call goes through IDispatch::Invoke using the DispId
    /// on each member, so member order does not matter but each DispId must match the control's
    /// type library.
    /// </summary>
    [Guid("76C00721-7405-4A70-B470-6300BB887058")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DQuadeTiaX
    {

        /// <summary>
        /// -552 is the standard OLE DispId for the about-box method, so hosts can find it without
        /// knowing this interface.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();


        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        uint GetNumSymbologies();


        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSymName(uint nSym);


        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        uint GetPtSize();


        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        uint GetRelativeRes();


        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SelectSymByName([MarshalAs(UnmanagedType.BStr)] string SymName);


        /// <summary>
        /// FHidden keeps this method out of type-library browsers; it can still be called.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetBarcodeInfo(ref byte bcInfo, int lBuff);


        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void InvalidateBarcode();


        /// <summary>
        /// The parameter names come from the type library and are kept as they are; only the DispId
        /// matters for the call.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetRelativeRes(uint __MIDL_0010);


        [DispId(54)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool CopyToClipboard(int bReset);


        [DispId(55)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool UIActive();


        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Activate();


        [DispId(60)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool PointInBarcode(uint x, uint y);


        [DispId(61)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetBarcodeWidth(float __MIDL_0011);


        [DispId(62)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransString();


        [DispId(63)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFontFaceName();

        /// <summary>
        /// Properties use DispIds 1 to 8 and 16 to 28, and methods use the others, so adding a
        /// member needs an unused number.
        /// </summary>
        [DispId(1)]
        string Value { get; set; }

        [DispId(2)]
        short Symbology { get; set; }

        [DispId(3)]
        short CheckSum { get; set; }

        [DispId(4)]
        bool CheckDigit { get; set; }

        [DispId(5)]
        bool ShwChkDigit { get; set; }

        [DispId(6)]
        short Caption { get; set; }

        [DispId(7)]
        short CaptionPtSize { get; set; }

        [DispId(8)]
        uint CaptionColor { get; set; }

        /// <summary>
        /// -501 and -513 are the standard stock-property DispIds for background and foreground
        /// colour, and here they are exposed as uint values.
        /// </summary>
        [DispId(-501)]
        uint BackColor { get; set; }

        [DispId(-513)]
        uint ForeColor { get; set; }

        [DispId(16)]
        short Size { get; set; }

        [DispId(17)]
        short Resolution { get; set; }

        /// <summary>
        /// Get-only properties declare no setter, so there is no property-put call for them.
        /// </summary>
        [DispId(18)]
        float BarWidth { get; }

        [DispId(19)]
        float DrawnWidth { get; }

        [DispId(20)]
        float DrawnHeight { get; }

        [DispId(21)]
        uint dwReserved { get; set; }

        [DispId(22)]
        string sLink { get; set; }

        [DispId(23)]
        bool bExternalCreate { get; set; }

        [DispId(24)]
        bool bCaptionCanChange { get; }

        [DispId(25)]
        bool bCKDigitCanChange { get; }

        [DispId(26)]
        bool bShwCKDigitCanChange { get; }

        [DispId(27)]
        bool bSizeCanChange { get; }

        [DispId(28)]
        bool bDensityCanChange { get; }

    }

    /// <summary>
    /// It shares the GUID of _DQuadeTiaX, and the CoClass attribute lets code write new
    /// QuadeTiaX(), which creates a QuadeTiaXClass instance typed as this interface.
    /// </summary>
    [Guid("76C00721-7405-4A70-B470-6300BB887058")]
    [CoClass(typeof(QuadeTiaXClass))]
    [ComImport()]
    public interface QuadeTiaX : _DQuadeTiaX, _DQuadeTiaXEvents_Event
    {
    }

    /// <summary>
    /// This source interface declares no methods, so a connected sink receives no calls through it.
    /// </summary>
    [Guid("8C01966C-8877-4F76-9FD3-A1AE2C8EB1AE")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DQuadeTiaXEvents
    {
    }

    /// <summary>
    /// ComEventInterface ties the source interface to _DQuadeTiaXEvents_EventProvider, which
    /// supplies the event members, and ComVisible(false) keeps this managed-only interface hidden
    /// from COM.
    /// </summary>
    [ComEventInterface(typeof(_DQuadeTiaXEvents), typeof(_DQuadeTiaXEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DQuadeTiaXEvents_Event
    {
    }
}
