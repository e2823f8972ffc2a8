// Stand-in for the barcode ActiveX control (ProgID BarcodeMaker.QuadeTiaXCtrl.1, QuadeTiaMaker.ocx): a managed control kept in memory.
namespace SeldeZa
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.OLE.Interop;

    // The add-in releases the control with Marshal.ReleaseComObject, which takes COM objects only: deriving from
    // a ComImport class makes this one a COM object to the runtime, its IUnknown an empty wrapper made here, and
    // Mono is given the base class's constructor (which only COM would run) as a call that does nothing.
    [ComImport, Guid("C6468E88-B328-4AA1-B1BD-351439BADCC7")]
    public class QuadeTiaXComObject { }

    [Guid("C6468E88-B328-4AA1-B1BD-351439BADCC6")]
    [ProgId("BarcodeMaker.QuadeTiaXCtrl.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class QuadeTiaXClass : QuadeTiaXComObject, _DQuadeTiaX, QuadeTiaX, _DQuadeTiaXEvents_Event, IOleObject, IViewObjectEx
    {
        const string Digits = "0123456789", Code39 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        static readonly string Ascii = new string(Enumerable.Range(32, 95).Select(i => (char)i).ToArray());
        // Resolution of relative resolution 0 (High), 1 (Medium) and 2 (Low).
        static readonly short[] ResSteps = { 15, 20, 36 };

        // By symbology number: name, characters encoded, check modulus and weighting ('1' plain sum, '3' 3/1 from
        // the right, 'p' by position), start and stop characters, modules per character, and what may change:
        // S size, R resolution and bar width, C caption, K check digit, W showing it. What may not change is on.
        static readonly (string Name, string Chars, int Mod, char Weight, string Start, string Stop, int Modules, string Can)[] Syms = {
            default,
            ("Code 3 of 9 Full ASCII", Ascii, 43, '1', "*", "*", 16, "SRCKW"),
            ("Interleaved 2 of 5", Digits, 10, '3', "<", ">", 7, "SRCK"),
            ("Codabar", "0123456789-$:/.+", 16, '1', "A", "B", 12, "SRCK"),
            ("MSI/Plessey", Digits, 10, '3', "<", ">", 12, "SRCW"),
            ("Code 93", Code39, 43, 'p', "*", "*", 9, "SRCW"),
            ("UPC-A", Digits, 10, '3', "<", ">", 7, "SR"),
            ("UPC-E", Digits, 10, '3', "<", ">", 7, "SR"),
            ("PostNet", Digits, 10, '1', "|", "|", 10, "S"),
            ("EAN/JAN-8", Digits, 10, '3', "<", ">", 7, "SR"),
            ("EAN/JAN-13", Digits, 10, '3', "<", ">", 7, "SR"),
            ("Code 128", Ascii, 95, 'p', "<", ">", 11, "SRCW"),
            ("Code 3 of 9 Standard", Code39, 43, '1', "*", "*", 13, "SRCKW"),
            default, default, default,
            ("LOGMARS", Code39, 43, '1', "*", "*", 13, "SRCKW"),
        };

        // dwReserved of new controls: the demo bit with the licensed (low) bit clear. Only tests change it.
        public static uint DefaultReserved = 0x400000;

        delegate void Constructor(IntPtr self);
        static readonly Constructor NoConstructor = self => { };

        [DllImport("__Internal")]
        static extern void mono_add_internal_call(string name, IntPtr method);

        static QuadeTiaXClass()
        {
            mono_add_internal_call("SeldeZa.QuadeTiaXComObject::.ctor", Marshal.GetFunctionPointerForDelegate(NoConstructor));
            ExtensibleClassFactory.RegisterObjectCreationCallback(outer => Marshal.GetIUnknownForObject(new object()));
        }

        public string Value { get; set; } = "";
        public short Symbology { get; set; } = 11;
        public bool CheckDigit { get; set; }
        public short CheckSum { get => (short)(CheckDigit ? 1 : 0); set => CheckDigit = value != 0; }
        public bool ShwChkDigit { get; set; }
        public short Caption { get; set; } = 1;
        public short CaptionPtSize { get; set; } = 10;
        public uint CaptionColor { get; set; }
        public uint BackColor { get; set; } = 0xFFFFFF;
        public uint ForeColor { get; set; }
        // Bar height in twentieths of a point; bar width in mils; drawn sizes in twentieths of a point.
        public short Size { get; set; } = 480;
        public short Resolution { get; set; } = 20;
        public float BarWidth { get; private set; } = 20;
        public float DrawnWidth { get; private set; }
        public float DrawnHeight { get; private set; }
        public uint dwReserved { get; set; } = DefaultReserved;
        public string sLink { get; set; } = "";
        public bool bExternalCreate { get; set; }
        public bool bSizeCanChange => Can('S');
        public bool bDensityCanChange => Can('R');
        public bool bCaptionCanChange => Can('C');
        public bool bCKDigitCanChange => Can('K');
        public bool bShwCKDigitCanChange => Can('W');

        // Not the control's own: what Activate and InvalidateBarcode did, and where the host shows it (PointInBarcode).
        public bool Active { get; private set; }
        public bool Invalidated { get; private set; }
        public RECT Bounds { get; set; }
        bool uiActive;

        int Sym => Symbology > 0 && Symbology < Syms.Length ? Symbology : 0;
        bool Can(char what) => Syms[Sym].Can?.IndexOf(what) >= 0;
        bool CheckOn => CheckDigit || !bCKDigitCanChange;

        public uint GetNumSymbologies() => (uint)Syms.Length - 1;
        public string GetSymName(uint nSym) => nSym < Syms.Length ? Syms[nSym].Name ?? "" : "";

        public bool SelectSymByName(string SymName)
        {
            int i = Array.FindIndex(Syms, s => s.Name == SymName);
            if (i > 0)
                Symbology = (short)i;
            return i > 0;
        }

        public uint GetPtSize() => (uint)(Size / 20);
        public void SetRelativeRes(uint nRes) => Resolution = ResSteps[Math.Min(nRes, 2u)];
        public uint GetRelativeRes() => Resolution <= 15 ? 0u : Resolution <= 20 ? 1u : 2u;
        public void SetBarcodeWidth(float fWidth) => BarWidth = fWidth;
        public bool Activate() => Active = true;
        public void InvalidateBarcode() => Invalidated = true;
        public bool UIActive() => uiActive;
        public bool PointInBarcode(uint x, uint y) => x >= Bounds.left && x < Bounds.right && y >= Bounds.top && y < Bounds.bottom;

        public string GetTransString() => Encode() ?? throw new ArgumentException("The value cannot be encoded in " + GetSymName((uint)Sym) + ".");

        public string GetFontFaceName() => "PELMEVIA " + GetSymName((uint)Sym) + " E" + "HML"[(int)GetRelativeRes()] + (Caption > 0 ? "C" : "");

        // Own plain encoding: start, value, check character (in braces when not shown), stop; null if Value can't be encoded.
        string Encode()
        {
            var s = Syms[Sym];
            if (s.Name == null || Value.Length == 0)
                return null;
            int sum = 0;
            for (int i = 0; i < Value.Length; i++)
            {
                int v = s.Chars.IndexOf(Value[i]);
                if (v < 0)
                    return null;
                sum += v * (s.Weight == 'p' ? i + 1 : s.Weight == '3' && (Value.Length - i) % 2 == 1 ? 3 : 1);
            }
            char c = s.Chars[s.Mod == 10 ? (10 - sum % 10) % 10 : sum % s.Mod];
            string check = !CheckOn ? "" : ShwChkDigit || !bShwCKDigitCanChange ? c.ToString() : "{" + c + "}";
            return s.Start + Value + check + s.Stop;
        }

        // Lays out the barcode: its modules plus 20 of quiet zone at BarWidth mils (1.44 twentieths of a point
        // each) across, Size plus the caption down; 0 by 0 when nothing can be drawn. pSizel gets it in HIMETRIC.
        public void GetNaturalExtent(uint dwAspect, int lindex, DVTARGETDEVICE[] ptd, IntPtr hicTargetDev, DVEXTENTINFO[] pExtentInfo, SIZEL[] pSizel)
        {
            bool drawn = Encode() != null;
            int modules = (Value.Length + 2 + (CheckOn ? 1 : 0)) * Syms[Sym].Modules + 20;
            DrawnWidth = drawn ? modules * BarWidth * 1.44f : 0;
            DrawnHeight = drawn ? Size + (Caption > 0 ? CaptionPtSize * 20 : 0) : 0;
            pSizel[0].cx = (int)(DrawnWidth * 2540 / 1440);
            pSizel[0].cy = (int)(DrawnHeight * 2540 / 1440);
        }

        // OLEIVERB_HIDE (-3) deactivates; verb 0 (edit) and the others activate the control in place.
        public int DoVerb(int iVerb, MSG[] lpmsg, IOleClientSite pActiveSite, int lindex, IntPtr hWndParent, RECT[] lprcPosRect)
        {
            uiActive = iVerb != -3;
            return 0;
        }

        public void AboutBox() => throw new NotImplementedException();
        public bool SetBarcodeInfo(ref byte bcInfo, int lBuff) => throw new NotImplementedException();
        public bool CopyToClipboard(int bReset) => throw new NotImplementedException();

        public void Advise(IAdviseSink pAdvSink, out uint pdwConnection) => throw new NotImplementedException();
        public void Close(uint dwSaveOption) => throw new NotImplementedException();
        public void EnumAdvise(out IEnumSTATDATA ppenumAdvise) => throw new NotImplementedException();
        public int EnumVerbs(out IEnumOLEVERB ppEnumOleVerb) => throw new NotImplementedException();
        public void GetClientSite(out IOleClientSite ppClientSite) => throw new NotImplementedException();
        public void GetClipboardData(uint dwReserved, out IDataObject ppDataObject) => throw new NotImplementedException();
        public void GetExtent(uint dwDrawAspect, SIZEL[] pSizel) => throw new NotImplementedException();
        public int GetMiscStatus(uint dwAspect, out uint pdwStatus) => throw new NotImplementedException();
        public void GetMoniker(uint dwAssign, uint dwWhichMoniker, out IMoniker ppmk) => throw new NotImplementedException();
        public void GetUserClassID(out Guid pClsid) => throw new NotImplementedException();
        public int GetUserType(uint dwFormOfType, IntPtr pszUserType) => throw new NotImplementedException();
        public int InitFromData(IDataObject pDataObject, int fCreation, uint dwReserved) => throw new NotImplementedException();
        public int IsUpToDate() => throw new NotImplementedException();
        public void SetClientSite(IOleClientSite pClientSite) => throw new NotImplementedException();
        public void SetColorScheme(LOGPALETTE[] pLogpal) => throw new NotImplementedException();
        public void SetExtent(uint dwDrawAspect, SIZEL[] pSizel) => throw new NotImplementedException();
        public void SetHostNames(string szContainerApp, string szContainerObj) => throw new NotImplementedException();
        public void SetMoniker(uint dwWhichMoniker, IMoniker pmk) => throw new NotImplementedException();
        public void Unadvise(uint dwConnection) => throw new NotImplementedException();
        public int Update() => throw new NotImplementedException();

        public void Draw(uint dwDrawAspect, int lindex, IntPtr pvAspect, DVTARGETDEVICE[] ptd, IntPtr hdcTargetDev, IntPtr hdcDraw, RECTL[] lprcBounds, RECTL[] lprcWBounds, IntPtr pfnContinue, IntPtr dwContinue) => throw new NotImplementedException();
        public int Freeze(uint dwDrawAspect, int lindex, IntPtr pvAspect, out uint pdwFreeze) => throw new NotImplementedException();
        public void GetAdvise(out uint pAspects, out uint pAdvf, out IAdviseSink ppAdvSink) => throw new NotImplementedException();
        public int GetColorSet(uint dwDrawAspect, int lindex, IntPtr pvAspect, DVTARGETDEVICE[] ptd, IntPtr hicTargetDev, out IntPtr ppColorSet) => throw new NotImplementedException();
        public void GetExtent(uint dwDrawAspect, int lindex, DVTARGETDEVICE[] ptd, SIZEL[] lpsizel) => throw new NotImplementedException();
        public void GetRect(uint dwAspect, RECTL[] pRect) => throw new NotImplementedException();
        public void GetViewStatus(out uint pdwStatus) => throw new NotImplementedException();
        public void QueryHitPoint(uint dwAspect, RECT[] pRectBounds, POINT ptlLoc, int lCloseHint, out uint pHitResult) => throw new NotImplementedException();
        public void QueryHitRect(uint dwAspect, RECT[] pRectBounds, RECT[] pRectLoc, int lCloseHint, out uint pHitResult) => throw new NotImplementedException();
        public void SetAdvise(uint aspects, uint advf, IAdviseSink pAdvSink) => throw new NotImplementedException();
        public void Unfreeze(uint dwFreeze) => throw new NotImplementedException();
    }
}
