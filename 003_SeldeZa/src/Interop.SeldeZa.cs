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
        internal _DQuadeTiaXEvents_SinkHelper() : base()
        {
            // Zero means not yet advised. It is replaced by the cookie the connection point
            // returns.
            m_dwCookie = 0;
        }
    }

    /// <summary>
    /// COM-created ActiveX class with no managed body. Every member is an extern slot dispatched
    /// through the DispIds, so each DispId must match the control's type library or calls will
    /// reach the wrong method.
    /// </summary>
    [Guid("C6468E88-B328-4AA1-B1BD-351439BADCC6")]
    [ComSourceInterfaces("SeldeZa._DQuadeTiaXEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class QuadeTiaXClass : _DQuadeTiaX, QuadeTiaX, _DQuadeTiaXEvents_Event
    {

        /// <summary>
        /// DispId -552 is the standard OLE about-box dispatch id, not a value chosen by this
        /// library.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern uint GetNumSymbologies();

        /// <summary>
        /// nSym is used as an index. Keep it below GetNumSymbologies() when enumerating names.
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
        /// Returns false when the control does not select the named symbology. Compare the name
        /// with GetSymName results.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SelectSymByName([MarshalAs(UnmanagedType.BStr)] string SymName);

        /// <summary>
        /// This is the class-side slot for DispId 14 and must match the interface exactly. A ref
        /// byte here marshals as a pointer to one byte, so pass the first element of a buffer whose
        /// length is given in lBuff.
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

        /// <summary>
        /// bReset is passed as a 32-bit int, the COM BOOL convention, not as a managed bool.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool CopyToClipboard(int bReset);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool UIActive();

        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Activate();

        /// <summary>
        /// The coordinates are unsigned, so callers must not pass negative values. A negative int
        /// cast to uint wraps to a large number.
        /// </summary>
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

    }


    /// <summary>
    /// Dispatch-only interface, so calls go through IDispatch::Invoke by DispId. Member order here
    /// does not matter, but each DispId and signature must stay in step with the class above.
    /// </summary>
    [Guid("76C00721-7405-4A70-B470-6300BB887058")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _DQuadeTiaX
    {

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
        /// Hidden from type-library browsers. The control reads bcInfo by reference as the first
        /// byte of a buffer, and lBuff gives its length. The ref must point into a pinned or fixed
        /// array of at least lBuff bytes, because a lone byte variable would let the control read
        /// past it.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetBarcodeInfo(ref byte bcInfo, int lBuff);


        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void InvalidateBarcode();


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

    }
}
