/*
 * Places barcodes in Word, Excel and Access documents in two ways: as embedded QuadeTiaX ActiveX
 * controls driven by one command bar, or, in Excel only, as cell text drawn with barcode fonts
 * driven by a second bar. At startup the symbology list is filled from dispQueryBarcode, an
 * off-document QuadeTiaX that is also used to measure barcodes and to learn which settings a
 * symbology allows. A host-specific mouse hook then makes the barcode under the selection the
 * CurrentBarcode. SetToolBar copies CurrentBarcode into the ActiveX bar and snapshots it in
 * prevState, and toolbar handlers push the bar back through SetBarcode and record an undo kind.
 * The fonts bar encodes the selected cells through one temporary QuadeTiaX per cell and the
 * FormulaStrings helpers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Word = Microsoft.Office.Interop.Word;
using Excel = Pelmevia.Excel9.Interop.Excel;
using Access = Pelmevia.Access9.Interop.Access;
using Extensibility;
using VBIDE = Microsoft.Vbe.Interop;
using Microsoft.Win32;

using SeldeZa;
using Office = Microsoft.Office.Core;

using GardaLix;

namespace GardaLix {
	/// <summary>
	/// ProgId and Guid are the COM identity of the module; AddinRegister and AddinUnregister pass
	/// this type to the Add-in Express registration helpers.
	/// </summary>
	[ProgId("GardaLix.AddinModule")]
	[Guid("DC81D5E8-C976-4831-88FD-168E9CBC3A4D")]
	public class AddinModule : AddinExpress.MSO.ADXAddinModule {
		
		//Keys for the strings resource
		public static string gcs_Pelmevia_BarcodeMaker= "Pelmevia BarcodeMaker";      
		/// <summary>
		/// Window title searched for in IsToolBarVisibleInExcel2000. The ActiveX bar name built by
		/// LoadLanguageStrings is the same string, so the two must change together.
		/// </summary>
		public static string gcs_Pelmevia_BarcodeMaker_ActiveX = "Pelmevia BarcodeMaker ActiveX";     
		public static string gcs_BarcodeMaker= "BarcodeMaker";      
                  
        // Keys for the Registry     
        public static string gcs_HKLM_SOFTWARE_OPTIONS="SOFTWARE\\Pelmevia Technologies\\BarcodeMaker\\Options";
        /// <summary>
        /// ProgID compared with OLEFormat.ProgID and OLEObject.ProgId to recognise barcode controls
        /// in Word and Excel. AddOLEControl and OLEObjects.Add are given this ProgID when a barcode
        /// is inserted.
        /// </summary>
        public static string gcs_WBC_CONTROL_NAME="BarcodeMaker.QuadeTiaXCtrl.1";
        /// <summary>
        /// File name joined to the add-in's base directory in SetVBAMacro to form the path of the
        /// reference added to a workbook's VBA project.
        /// </summary>
        public static string gcs_WBC_CONTROL_OCX_TARGET_NAME="QuadeTiaMaker.ocx";
        /// <summary>
        /// Access control-wizard registry paths, one for each Office version written in the
        /// strings. AddKeysToReg writes the same five values under each of them, pointing at the
        /// add-in database that CreateAddinDatabase copies.
        /// </summary>
        public static string gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA="HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Office\\9.0\\Access\\Wizards\\Control Wizards\\BarcodeMaker.QuadeTiaXCtrl.1\\QuadeTia"; 
        public static string gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_10="HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Office\\10.0\\Access\\Wizards\\Control Wizards\\BarcodeMaker.QuadeTiaXCtrl.1\\QuadeTia"; 
        public static string gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_11="HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Office\\11.0\\Access\\Wizards\\Control Wizards\\BarcodeMaker.QuadeTiaXCtrl.1\\QuadeTia"; 
        public static string gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_12="HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Office\\12.0\\Access\\Wizards\\Control Wizards\\BarcodeMaker.QuadeTiaXCtrl.1\\QuadeTia"; 

        private const uint WM_KILLFOCUS = 8;
        /// <summary>
        /// Bit that AccessCreateCallback ORs into a barcode's dwReserved after an Access insertion.
        /// </summary>
        private const uint BCFI_ACCESS = 0x4000000;
        public const string USER32_DLL = "user32";
                  
        /// <summary>
        /// Snapshot of the ActiveX bar. SaveToolbarState fills it, ToolbarChanged compares against
        /// it, and ResetToolbar writes it back when an attribute change is undone. Symbology and
        /// Resolution hold 1-based ListIndex values; PointSize and bcwidth hold combo text.
        /// </summary>
        public class BarcodeState {
            public string sBarcodeText;
            public int Symbology;
            public string PointSize;
            public int Resolution;
            public bool bCaption;
            public bool bCheckDigit;
            public bool bShowCheckDigit;
            public bool bEditBarcode;
            public string bcwidth;
            /// <summary>
            /// Defaults match the initial combo selections, size "24" and width "20". An empty
            /// bcwidth later makes ResetToolbar fall back to "20".
            /// </summary>
            public BarcodeState() {
                this.sBarcodeText = "";
                this.Symbology = 1;
                this.PointSize = "24";
                this.Resolution=(int)BarcodeRes.Low; 
                this.bCaption = false;
                this.bCheckDigit = false;
                this.bShowCheckDigit= false;
                this.bEditBarcode = false;
                this.bcwidth = "20";
            }
        }

        // AddinLoadBehaviors 
        //      3 - load behavior - loadOnStartupConnected
        //      9 - loas behavior  - loadOnDemandConnected
        public enum AddinLoadBehaviors { loadOnStartupConnected=3, loadOnDemandConnected=9 };   

        /// <summary>
        /// Kind of the last undoable action recorded by SetUndo. Undo deletes the selection for
        /// UndoCreate, restores the toolbar snapshot for UndoAttrib and does nothing for UndoOff.
        /// </summary>
        private enum UndoType {
            UndoCreate,
            UndoAttrib,
            UndoOff
        };

        /// <summary>
        /// The values equal the 1-based positions in the fonts bar's resolution list (Low, Medium,
        /// High), which adxExcelEvents_SheetSelectionChange assigns directly as ListIndex.
        /// </summary>
        enum BarcodeRes
        {
            High=3,
            Med=2,
            Low=1
        };

        /// <summary>
        /// Values for ShowWindow's nCmdShow argument.
        /// </summary>
        private enum WindowShowStyle : uint
        {
            Hide = 0,
            ShowNormal = 1,
            ShowMinimized = 2,
            ShowMaximized = 3,
            Maximize = 3,
            ShowNormalNoActivate = 4,
            Show = 5,
            Minimize = 6,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            Restore = 9,
            ShowDefault = 10,
            ForceMinimized = 11
        };

        private bool m_bInitUndo=true;
		/// <summary>
		/// Starts as UndoOff, so an Undo before any create or toolbar change does nothing.
		/// </summary>
		private UndoType m_Undo = UndoType.UndoOff;

        /// <summary>
        /// FindWindowEx walks child windows by class and title. IsToolBarVisibleInExcel2000 uses it
        /// together with FindWindow.
        /// </summary>
        [DllImport("user32", SetLastError=true)]
        public static extern System.IntPtr FindWindowEx(
            System.IntPtr parentHandle,
            System.IntPtr childAfter,
            string className, 
            string windowTitle
                ); 

        [DllImport("user32")]
        public static extern System.IntPtr FindWindow(string lpClassName, 
            string lpWindowName);

        [DllImport("user32")]
        public static extern int IsWindowVisible(System.IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern System.IntPtr GetActiveWindow();

        [DllImport("user32.dll")]
        private static extern System.IntPtr SetFocus(System.IntPtr hWnd);

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern System.IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(System.IntPtr hWnd, WindowShowStyle nCmdShow);

        /// <summary>
        /// Set in StartupComplete when Excel reports version "9.0". Only then does
        /// IsToolBarVisibleInExcel2000 look at window visibility.
        /// </summary>
        private bool bExcel2000;

        /// <summary>
        /// Returns true at once outside Excel 2000. Otherwise the bar is looked for in two places.
        /// It may float as a top-level MsoCommandBar window, or be docked inside one of XLMAIN's
        /// EXCEL2 child windows. The loop passes the previous EXCEL2 child as childAfter, so each
        /// child is tried in turn until one holds the bar or none remain. OnExcelMouseClick ignores
        /// clicks while this returns false.
        /// </summary>
        public bool IsToolBarVisibleInExcel2000()
        {
            if ( !bExcel2000 )
                return true;

            IntPtr WBCmdBarHdwnd = FindWindow("MsoCommandBar", gcs_Pelmevia_BarcodeMaker_ActiveX); 

            IntPtr ChildHandle = IntPtr.Zero;
            
            IntPtr xlMainHandle = FindWindow("XLMAIN", null);

            IntPtr xlExcel2 = FindWindowEx(xlMainHandle, IntPtr.Zero, "EXCEL2", null);            
            do
            {
                ChildHandle = FindWindowEx(xlExcel2, IntPtr.Zero, "MsoCommandBar", gcs_Pelmevia_BarcodeMaker_ActiveX);
                if (ChildHandle == IntPtr.Zero) 
                    xlExcel2 = FindWindowEx(xlMainHandle, xlExcel2, "EXCEL2", null);
            } 
            while ( ChildHandle == IntPtr.Zero && xlExcel2 != IntPtr.Zero );

            // IsWindowVisible returns 0 for a zero handle, so a bar found in only one of the two
            // places still decides the result.
            bool bVisible = IsWindowVisible(WBCmdBarHdwnd) > 0 || IsWindowVisible(ChildHandle) > 0;
            return bVisible;
        }


		/// <summary>
		/// Each host accessor is an as-cast of HostApplication and is null when the host is another
		/// application. The module tells hosts apart by which accessor is non-null.
		/// </summary>
		public Access._Application AccessApp {
			get {
				return (HostApplication as Access._Application);
			}
		}
		public Excel._Application ExcelApp {
			get {
				return (HostApplication as Excel._Application);
			}
		}
		public Word._Application WordApp {
			get {
				return (HostApplication as Word._Application);
			}
		}

	    // members
    	private QuadeTiaX CurrentBarcode;

        /// <summary>
        /// Created with the field so that ToolbarChanged, SaveToolbarState and ResetToolbar never
        /// see null.
        /// </summary>
        public BarcodeState prevState=new BarcodeState();
        /// <summary>
        /// Bit of dwReserved tested by InvalidateDemo.
        /// </summary>
        private int BCFI_DEMO = 0x400000;

        /// <summary>
        /// Owns every command bar, control, image list and event component created in
        /// InitializeComponent; GetContainer hands it to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AddinExpress.MSO.ADXCommandBar adxWBCCommandBar;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarDropDownListSym;
        private AddinExpress.MSO.ADXCommandBarComboBox adxCommandBarComboBoxSize;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarDropDownListRes;
        private AddinExpress.MSO.ADXCommandBarComboBox adxCommandBarComboBoxDensity;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonCaption;
        private System.Windows.Forms.ImageList WBCimageList;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonCD;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonSHCD;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonLink;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonPaint;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonEdit;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonCreate;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonSwitchToFonts;
        private AddinExpress.MSO.ADXAccessAppEvents adxAccessEvents;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private AddinExpress.MSO.ADXWordAppEvents adxWordEvents;
        /// <summary>
        /// Carries the choose-technology popup. InitializeComponent gives it no supported host.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBar adxCommandBarManager;
        private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopupChooseTechnology;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonUseActiveXTechnology;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarButtonUseFontTextTechnology;
        /// <summary>
        /// Fonts bar. Its only supported host is Excel, and AddinInit can narrow that to none.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBar adxCommandBarFontware;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarFontwareDropDownListSymbologies;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarFontwareDropDownListSizes;
        private AddinExpress.MSO.ADXCommandBarDropDownList adxCommandBarFontwareDropDownListResolutions;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonHasCheckDigit;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonShowCaption;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonLinking;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonShowCheckDigit;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonFormatPainter;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonUndo;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonBarcodeIt;
        private AddinExpress.MSO.ADXCommandBarButton adxCommandBarFontwareButtonSwitchToActiveX;

        /// <summary>
        /// Created in StartupComplete with the click handler for the running host. Shutdown stops
        /// it before dispQueryBarcode is released.
        /// </summary>
        private Pelmevia.Hooks.MouseActivityHook m_mouseHook;
        /// <summary>
        /// Reentrancy flag for OnWordSelectionChange, set while it inspects the selection.
        /// </summary>
        private bool bInSelChange;

        /// <summary>
        /// InitializeComponent runs first because it creates every bar and control the module uses.
        /// dispQueryBarcode comes next. Failures are shown in a message box with the exception
        /// details, and construction still finishes, leaving unassigned fields null.
        /// </summary>
        public AddinModule()
        {
            try
            {
                InitializeComponent();
                this.dispQueryBarcode = new QuadeTiaXClass();
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                System.Windows.Forms.MessageBox.Show("Exception occurred in AddinModule() \n\n" +
                    exc.Message + "\n\nStack:" +
                    exc.StackTrace + "\n\nInner exception:" +
                    exc.InnerException + "\n\nSource:" +
                    exc.Source + "\n\nTarget Site:" +
                    exc.TargetSite + "\n\nErrorCode:" +
                    exc.ErrorCode + "\n\nData:" +
                    exc.Data.ToString());
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Exception occurred in AddinModule() \n\n" +
                    exc.Message + "\n\nStack:" +
                    exc.StackTrace + "\n\nInner exception:" +
                    exc.InnerException + "\n\nSource:" +
                    exc.Source + "\n\nTarget Site:" +
                    exc.TargetSite);
            }
        }
        
        /// <summary>
        /// Builds three command bars and wires every control and host event to the handlers in this
        /// class. The three bars are the ActiveX bar, a bar holding the choose-technology popup,
        /// and the Excel fonts bar. Control images are indexes into WBCimageList, whose keys are
        /// set from 0 to 14. The initial ListIndex values pick "24" for size, "20" for width and
        /// "Medium" for resolution; SetBarcode later parses these texts.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
			this.components = new System.ComponentModel.Container();
			this.adxWBCCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
			this.adxCommandBarDropDownListSym = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
			this.adxCommandBarComboBoxSize = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
			this.adxCommandBarDropDownListRes = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
			this.adxCommandBarComboBoxDensity = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
			this.adxCommandBarButtonCaption = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.WBCimageList = new System.Windows.Forms.ImageList(this.components);
			this.adxCommandBarButtonCD = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonSHCD = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonLink = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonPaint = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonEdit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonCreate = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonSwitchToFonts = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxAccessEvents = new AddinExpress.MSO.ADXAccessAppEvents(this.components);
			this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
			this.adxWordEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
			this.adxCommandBarManager = new AddinExpress.MSO.ADXCommandBar(this.components);
			this.adxCommandBarPopupChooseTechnology = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
			this.adxCommandBarButtonUseActiveXTechnology = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarButtonUseFontTextTechnology = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontware = new AddinExpress.MSO.ADXCommandBar(this.components);
			this.adxCommandBarFontwareDropDownListSymbologies = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
			this.adxCommandBarFontwareDropDownListSizes = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
			this.adxCommandBarFontwareDropDownListResolutions = new AddinExpress.MSO.ADXCommandBarDropDownList(this.components);
			this.adxCommandBarFontwareButtonHasCheckDigit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonShowCaption = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonLinking = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonShowCheckDigit = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonFormatPainter = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonUndo = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonBarcodeIt = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCommandBarFontwareButtonSwitchToActiveX = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			// 
			// adxWBCCommandBar
			// 
			this.adxWBCCommandBar.CommandBarName = "Pelmevia BarcodeMaker";
			this.adxWBCCommandBar.CommandBarTag = "dcd9bbd3-eccc-40df-8368-aea7b1dacc54";
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarDropDownListSym);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarComboBoxSize);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarDropDownListRes);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarComboBoxDensity);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonCaption);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonCD);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonSHCD);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonLink);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonPaint);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonEdit);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonCreate);
			this.adxWBCCommandBar.Controls.Add(this.adxCommandBarButtonSwitchToFonts);
			this.adxWBCCommandBar.Description = "Pelmevia BarcodeMaker Toolbar";
			this.adxWBCCommandBar.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarTop;
			this.adxWBCCommandBar.Protection = AddinExpress.MSO.ADXMsoBarProtection.msoBarNoVerticalDock;
			this.adxWBCCommandBar.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(((AddinExpress.MSO.ADXOfficeHostApp.ohaWord | AddinExpress.MSO.ADXOfficeHostApp.ohaExcel) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaAccess)));
			this.adxWBCCommandBar.Temporary = true;
			this.adxWBCCommandBar.UpdateCounter = 24;
			this.adxWBCCommandBar.UseForRibbon = true;
			this.adxWBCCommandBar.Visible = false;
			// 
			// adxCommandBarDropDownListSym
			// 
			this.adxCommandBarDropDownListSym.ControlTag = "8a938bf4-c86d-4010-94fa-13367b4b97cf";
			this.adxCommandBarDropDownListSym.DropDownLines = 16;
			this.adxCommandBarDropDownListSym.DropDownWidth = 150;
			this.adxCommandBarDropDownListSym.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.msiTypeNotChange;
			this.adxCommandBarDropDownListSym.Style = AddinExpress.MSO.ADXMsoComboStyle.msoComboLabel;
			this.adxCommandBarDropDownListSym.Temporary = true;
			this.adxCommandBarDropDownListSym.TooltipText = "Select a Symbology from the list.";
			this.adxCommandBarDropDownListSym.UpdateCounter = 21;
			this.adxCommandBarDropDownListSym.Width = 150;
			this.adxCommandBarDropDownListSym.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.OnToolbarChanged);
			// 
			// adxCommandBarComboBoxSize
			// 
			this.adxCommandBarComboBoxSize.ControlTag = "23f2be32-8934-4108-bf9a-2697cab568d1";
			this.adxCommandBarComboBoxSize.DropDownLines = 5;
			this.adxCommandBarComboBoxSize.DropDownWidth = 150;
			this.adxCommandBarComboBoxSize.Items.AddRange(new string[] {
            "8",
            "10",
            "12",
            "18",
            "24",
            "36",
            "48",
            "72"});
			this.adxCommandBarComboBoxSize.ListIndex = 5;
			this.adxCommandBarComboBoxSize.Temporary = true;
			this.adxCommandBarComboBoxSize.TooltipText = "Set barcode Bar Height.";
			this.adxCommandBarComboBoxSize.UpdateCounter = 11;
			this.adxCommandBarComboBoxSize.Width = 150;
			this.adxCommandBarComboBoxSize.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.OnToolbarChanged);
			// 
			// adxCommandBarDropDownListRes
			// 
			this.adxCommandBarDropDownListRes.ControlTag = "4d6eeed7-314d-4d82-b719-79f1cee653c2";
			this.adxCommandBarDropDownListRes.Items.AddRange(new string[] {
            "High",
            "Medium",
            "Low"});
			this.adxCommandBarDropDownListRes.ListIndex = 2;
			this.adxCommandBarDropDownListRes.Temporary = true;
			this.adxCommandBarDropDownListRes.TooltipText = "Select barcode Resolution.";
			this.adxCommandBarDropDownListRes.UpdateCounter = 8;
			this.adxCommandBarDropDownListRes.Visible = false;
			this.adxCommandBarDropDownListRes.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.OnToolbarChanged);
			// 
			// adxCommandBarComboBoxDensity
			// 
			this.adxCommandBarComboBoxDensity.ControlTag = "fb5efc0e-a5ed-42f2-aeb7-7d6f7600ae6c";
			this.adxCommandBarComboBoxDensity.Items.AddRange(new string[] {
            "8",
            "15",
            "18",
            "20",
            "24",
            "36",
            "42"});
			this.adxCommandBarComboBoxDensity.ListIndex = 4;
			this.adxCommandBarComboBoxDensity.Temporary = true;
			this.adxCommandBarComboBoxDensity.TooltipText = "Select barcode Bar Width.";
			this.adxCommandBarComboBoxDensity.UpdateCounter = 13;
			this.adxCommandBarComboBoxDensity.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.OnDensityChanged);
			// 
			// adxCommandBarButtonCaption
			// 
			this.adxCommandBarButtonCaption.ControlTag = "77fac0fc-532e-4ceb-a45e-8f7d426e919c";
			this.adxCommandBarButtonCaption.Image = 11;
			this.adxCommandBarButtonCaption.ImageList = this.WBCimageList;
			this.adxCommandBarButtonCaption.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonCaption.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarButtonCaption.Temporary = true;
			this.adxCommandBarButtonCaption.TooltipText = "Show/Hide barcode Caption.";
			this.adxCommandBarButtonCaption.UpdateCounter = 8;
			this.adxCommandBarButtonCaption.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnToolbarChanged);
			// 
			// WBCimageList
			// 
			this.WBCimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("WBCimageList.ImageStream")));
			this.WBCimageList.TransparentColor = System.Drawing.Color.Transparent;
			this.WBCimageList.Images.SetKeyName(0, "Pelmevia.bmp");
			this.WBCimageList.Images.SetKeyName(1, "ViewChk.BMP");
			this.WBCimageList.Images.SetKeyName(2, "Check.BMP");
			this.WBCimageList.Images.SetKeyName(3, "UnDoIt.BMP");
			this.WBCimageList.Images.SetKeyName(4, "DoIt.bmp");
			this.WBCimageList.Images.SetKeyName(5, "Broom.BMP");
			this.WBCimageList.Images.SetKeyName(6, "2DPrev.BMP");
			this.WBCimageList.Images.SetKeyName(7, "doit2d.BMP");
			this.WBCimageList.Images.SetKeyName(8, "Pelmevia2D.BMP");
			this.WBCimageList.Images.SetKeyName(9, "cfg2d.BMP");
			this.WBCimageList.Images.SetKeyName(10, "edit.bmp");
			this.WBCimageList.Images.SetKeyName(11, "caption.BMP");
			this.WBCimageList.Images.SetKeyName(12, "blink.bmp");
			this.WBCimageList.Images.SetKeyName(13, "ublink.bmp");
			this.WBCimageList.Images.SetKeyName(14, "envelope.bmp");
			// 
			// adxCommandBarButtonCD
			// 
			this.adxCommandBarButtonCD.ControlTag = "288ca604-8680-44c6-978f-0df9417327b4";
			this.adxCommandBarButtonCD.Image = 2;
			this.adxCommandBarButtonCD.ImageList = this.WBCimageList;
			this.adxCommandBarButtonCD.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonCD.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarButtonCD.Temporary = true;
			this.adxCommandBarButtonCD.TooltipText = "Enable/Disable barcode check-digit calculation.";
			this.adxCommandBarButtonCD.UpdateCounter = 9;
			this.adxCommandBarButtonCD.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnToolbarChanged);
			// 
			// adxCommandBarButtonSHCD
			// 
			this.adxCommandBarButtonSHCD.ControlTag = "c25e8e99-4224-4e28-a27c-ef7d53dd95db";
			this.adxCommandBarButtonSHCD.Image = 1;
			this.adxCommandBarButtonSHCD.ImageList = this.WBCimageList;
			this.adxCommandBarButtonSHCD.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonSHCD.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarButtonSHCD.Temporary = true;
			this.adxCommandBarButtonSHCD.TooltipText = "Show/Hide barcode check-digit.";
			this.adxCommandBarButtonSHCD.UpdateCounter = 7;
			this.adxCommandBarButtonSHCD.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.OnToolbarChanged);
			// 
			// adxCommandBarButtonLink
			// 
			this.adxCommandBarButtonLink.ControlTag = "6b9fdc9b-4d83-4690-9419-21f805905033";
			this.adxCommandBarButtonLink.Image = 12;
			this.adxCommandBarButtonLink.ImageList = this.WBCimageList;
			this.adxCommandBarButtonLink.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonLink.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarButtonLink.Temporary = true;
			this.adxCommandBarButtonLink.TooltipText = "Link barcode.";
			this.adxCommandBarButtonLink.UpdateCounter = 7;
			this.adxCommandBarButtonLink.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonLink_Click);
			// 
			// adxCommandBarButtonPaint
			// 
			this.adxCommandBarButtonPaint.ControlTag = "fded4725-7edc-4169-9d75-2e8d1a02df9d";
			this.adxCommandBarButtonPaint.Image = 5;
			this.adxCommandBarButtonPaint.ImageList = this.WBCimageList;
			this.adxCommandBarButtonPaint.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonPaint.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarButtonPaint.Temporary = true;
			this.adxCommandBarButtonPaint.TooltipText = "Barcode Format Paint.";
			this.adxCommandBarButtonPaint.UpdateCounter = 8;
			this.adxCommandBarButtonPaint.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonPaint_Click);
			// 
			// adxCommandBarButtonEdit
			// 
			this.adxCommandBarButtonEdit.ControlTag = "be4ea1c6-b413-45b3-8126-5740e2ea5858";
			this.adxCommandBarButtonEdit.DescriptionText = "Edit";
			this.adxCommandBarButtonEdit.Image = 10;
			this.adxCommandBarButtonEdit.ImageList = this.WBCimageList;
			this.adxCommandBarButtonEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonEdit.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.adxCommandBarButtonEdit.Temporary = true;
			this.adxCommandBarButtonEdit.TooltipText = "Edit Barcode properties.";
			this.adxCommandBarButtonEdit.UpdateCounter = 13;
			this.adxCommandBarButtonEdit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonEdit_Click);
			// 
			// adxCommandBarButtonCreate
			// 
			this.adxCommandBarButtonCreate.Caption = "Create ActiveX Barcode";
			this.adxCommandBarButtonCreate.ControlTag = "afb803a7-320f-4cf5-b447-f806cd6eb355";
			this.adxCommandBarButtonCreate.Image = 4;
			this.adxCommandBarButtonCreate.ImageList = this.WBCimageList;
			this.adxCommandBarButtonCreate.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonCreate.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.adxCommandBarButtonCreate.Temporary = true;
			this.adxCommandBarButtonCreate.TooltipText = "Create ActiveX barcode.";
			this.adxCommandBarButtonCreate.UpdateCounter = 10;
			this.adxCommandBarButtonCreate.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonCreate_Click);
			// 
			// adxCommandBarButtonSwitchToFonts
			// 
			this.adxCommandBarButtonSwitchToFonts.Caption = "Switch to Fonts";
			this.adxCommandBarButtonSwitchToFonts.ControlTag = "2619ac7e-a0e3-4650-a110-d207fbbd6a9e";
			this.adxCommandBarButtonSwitchToFonts.DescriptionText = "About";
			this.adxCommandBarButtonSwitchToFonts.Image = 0;
			this.adxCommandBarButtonSwitchToFonts.ImageList = this.WBCimageList;
			this.adxCommandBarButtonSwitchToFonts.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonSwitchToFonts.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.adxCommandBarButtonSwitchToFonts.Temporary = true;
			this.adxCommandBarButtonSwitchToFonts.TooltipText = "Switch to Pelmevia BarcodeMaker Fonts toolbar.";
			this.adxCommandBarButtonSwitchToFonts.UpdateCounter = 12;
			this.adxCommandBarButtonSwitchToFonts.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonSwitchToFonts_Click);
			// 
			// adxAccessEvents
			// 
			this.adxAccessEvents.OpenDatabase += new System.EventHandler(this.OpenDatabase);
			// 
			// adxExcelEvents
			// 
			this.adxExcelEvents.SheetCalculate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_SheetCalculate);
			this.adxExcelEvents.SheetChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetChange);
			this.adxExcelEvents.SheetSelectionChange += new AddinExpress.MSO.ADXExcelSheet_EventHandler(this.adxExcelEvents_SheetSelectionChange);
			this.adxExcelEvents.AfterCalculate += new System.EventHandler(this.adxExcelEvents_AfterCalculate);
			this.adxExcelEvents.WorkbookBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OnWorkbookBeforeClose);
			this.adxExcelEvents.WorkbookBeforePrint += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OnWorkbookBeforePrint);
			// 
			// adxWordEvents
			// 
			this.adxWordEvents.MailMergeWizardSendToCustom += new AddinExpress.MSO.ADXWordMailMerge_EventHandler(this.adxWordEvents_MailMergeWizardSendToCustom);
			this.adxWordEvents.MailMergeBeforeRecordMerge += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.MailMergeBeforeRecordMerge);
			this.adxWordEvents.DocumentBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.OnDocumentBeforeClose);
			this.adxWordEvents.WindowActivate += new AddinExpress.MSO.ADXHostWindow_EventHandler(this.OnWindowActivate);
			this.adxWordEvents.NewDocument += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.OnNewDocument);
			this.adxWordEvents.Startup += new System.EventHandler(this.adxWordEvents_Startup);
			this.adxWordEvents.DocumentOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.OnDocumentOpen);
			this.adxWordEvents.MailMergeBeforeMerge += new AddinExpress.MSO.ADXWordMailBeforeMerge_EventHandler(this.MailMergeBeforeMerge);
			// 
			// adxCommandBarManager
			// 
			this.adxCommandBarManager.CommandBarName = "Barcode Maker Toolbar";
			this.adxCommandBarManager.CommandBarTag = "dfb6708a-38de-407c-963d-5591aea34230";
			this.adxCommandBarManager.Controls.Add(this.adxCommandBarPopupChooseTechnology);
			this.adxCommandBarManager.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarTop;
			this.adxCommandBarManager.Protection = AddinExpress.MSO.ADXMsoBarProtection.msoBarNoVerticalDock;
			this.adxCommandBarManager.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaNone;
			this.adxCommandBarManager.Temporary = true;
			this.adxCommandBarManager.UpdateCounter = 18;
			this.adxCommandBarManager.UseForRibbon = true;
			this.adxCommandBarManager.Visible = false;
			// 
			// adxCommandBarPopupChooseTechnology
			// 
			this.adxCommandBarPopupChooseTechnology.Caption = "Start here to Create a Barcode...";
			this.adxCommandBarPopupChooseTechnology.Controls.Add(this.adxCommandBarButtonUseActiveXTechnology);
			this.adxCommandBarPopupChooseTechnology.Controls.Add(this.adxCommandBarButtonUseFontTextTechnology);
			this.adxCommandBarPopupChooseTechnology.ControlTag = "0447e397-43f6-45fd-8a6e-718db740f8a0";
			this.adxCommandBarPopupChooseTechnology.Temporary = true;
			this.adxCommandBarPopupChooseTechnology.UpdateCounter = 4;
			// 
			// adxCommandBarButtonUseActiveXTechnology
			// 
			this.adxCommandBarButtonUseActiveXTechnology.Caption = "As an ActiveX Barcode Object";
			this.adxCommandBarButtonUseActiveXTechnology.ControlTag = "85ff9731-6240-48a4-bea1-4c5b2ca83470";
			this.adxCommandBarButtonUseActiveXTechnology.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonUseActiveXTechnology.Temporary = true;
			this.adxCommandBarButtonUseActiveXTechnology.UpdateCounter = 5;
			this.adxCommandBarButtonUseActiveXTechnology.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonUseActiveXTechnology_Click);
			// 
			// adxCommandBarButtonUseFontTextTechnology
			// 
			this.adxCommandBarButtonUseFontTextTechnology.Caption = "As Text Using Barcode Fonts";
			this.adxCommandBarButtonUseFontTextTechnology.ControlTag = "4933bae8-24b4-443e-a700-72f46680751d";
			this.adxCommandBarButtonUseFontTextTechnology.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarButtonUseFontTextTechnology.Temporary = true;
			this.adxCommandBarButtonUseFontTextTechnology.UpdateCounter = 5;
			this.adxCommandBarButtonUseFontTextTechnology.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarButtonUseFontTextTechnology_Click);
			// 
			// adxCommandBarFontware
			// 
			this.adxCommandBarFontware.CommandBarName = "Pelmevia BarcodeMaker Fonts";
			this.adxCommandBarFontware.CommandBarTag = "bff1f8d4-c3f6-4dfd-9a6f-57d49c5fa5e6";
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareDropDownListSymbologies);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareDropDownListSizes);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareDropDownListResolutions);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonHasCheckDigit);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonShowCaption);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonLinking);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonShowCheckDigit);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonFormatPainter);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonUndo);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonBarcodeIt);
			this.adxCommandBarFontware.Controls.Add(this.adxCommandBarFontwareButtonSwitchToActiveX);
			this.adxCommandBarFontware.Description = "Fontware Excel Command Bar";
			this.adxCommandBarFontware.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarTop;
			this.adxCommandBarFontware.Protection = AddinExpress.MSO.ADXMsoBarProtection.msoBarNoVerticalDock;
			this.adxCommandBarFontware.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
			this.adxCommandBarFontware.Temporary = true;
			this.adxCommandBarFontware.UpdateCounter = 24;
			this.adxCommandBarFontware.UseForRibbon = true;
			// 
			// adxCommandBarFontwareDropDownListSymbologies
			// 
			this.adxCommandBarFontwareDropDownListSymbologies.Caption = "Symbologies";
			this.adxCommandBarFontwareDropDownListSymbologies.ControlTag = "47bb8bb7-ad69-479c-ad3c-ac7c05aac70f";
			this.adxCommandBarFontwareDropDownListSymbologies.Items.AddRange(new string[] {
            "Code 3 of 9 Full ASCII",
            "Interleaved 2 of 5",
            "Codabar",
            "MSI/Plessey",
            "Code 93",
            "UPC-A",
            "UPC-E",
            "PostNet",
            "EAN/JAN-8",
            "EAN/JAN-13",
            "Code 128",
            "Code 3 of 9 Standard",
            "LOGMARS"});
			this.adxCommandBarFontwareDropDownListSymbologies.Temporary = true;
			this.adxCommandBarFontwareDropDownListSymbologies.TooltipText = "Select barcode Symbology.";
			this.adxCommandBarFontwareDropDownListSymbologies.UpdateCounter = 11;
			this.adxCommandBarFontwareDropDownListSymbologies.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarFontwareDropDownListSymbologies_Change);
			// 
			// adxCommandBarFontwareDropDownListSizes
			// 
			this.adxCommandBarFontwareDropDownListSizes.Caption = "Sizes";
			this.adxCommandBarFontwareDropDownListSizes.ControlTag = "93ad2628-7b9e-41b7-a73d-c007bffb3e91";
			this.adxCommandBarFontwareDropDownListSizes.Items.AddRange(new string[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
			this.adxCommandBarFontwareDropDownListSizes.Temporary = true;
			this.adxCommandBarFontwareDropDownListSizes.TooltipText = "Select barcode font size.";
			this.adxCommandBarFontwareDropDownListSizes.UpdateCounter = 11;
			this.adxCommandBarFontwareDropDownListSizes.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarFontwareDropDownListSizes_Change);
			// 
			// adxCommandBarFontwareDropDownListResolutions
			// 
			this.adxCommandBarFontwareDropDownListResolutions.Caption = "Resolutions";
			this.adxCommandBarFontwareDropDownListResolutions.ControlTag = "38dd6473-e8e6-4b92-8e97-b3360ff90b3d";
			this.adxCommandBarFontwareDropDownListResolutions.Items.AddRange(new string[] {
            "Low",
            "Medium",
            "High"});
			this.adxCommandBarFontwareDropDownListResolutions.Temporary = true;
			this.adxCommandBarFontwareDropDownListResolutions.TooltipText = "Select barcode font Resolution.";
			this.adxCommandBarFontwareDropDownListResolutions.UpdateCounter = 11;
			this.adxCommandBarFontwareDropDownListResolutions.Change += new AddinExpress.MSO.ADXChange_EventHandler(this.adxCommandBarFontwareDropDownListResolutions_Change);
			// 
			// adxCommandBarFontwareButtonHasCheckDigit
			// 
			this.adxCommandBarFontwareButtonHasCheckDigit.Caption = "Has Show Check Digit";
			this.adxCommandBarFontwareButtonHasCheckDigit.ControlTag = "d02e22db-2914-43d8-b343-14a2dbdb399c";
			this.adxCommandBarFontwareButtonHasCheckDigit.Image = 2;
			this.adxCommandBarFontwareButtonHasCheckDigit.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonHasCheckDigit.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonHasCheckDigit.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonHasCheckDigit.Temporary = true;
			this.adxCommandBarFontwareButtonHasCheckDigit.TooltipText = "Enable/Disable barcode check-digit calculation.";
			this.adxCommandBarFontwareButtonHasCheckDigit.UpdateCounter = 16;
			this.adxCommandBarFontwareButtonHasCheckDigit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonHasCheckDigit_Click);
			// 
			// adxCommandBarFontwareButtonShowCaption
			// 
			this.adxCommandBarFontwareButtonShowCaption.Caption = "ShowCaption";
			this.adxCommandBarFontwareButtonShowCaption.ControlTag = "6b06fb59-c0cd-4ba9-a185-13a33fcfe8b5";
			this.adxCommandBarFontwareButtonShowCaption.Image = 11;
			this.adxCommandBarFontwareButtonShowCaption.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonShowCaption.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonShowCaption.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonShowCaption.Temporary = true;
			this.adxCommandBarFontwareButtonShowCaption.TooltipText = "Show/Hide barcode caption.";
			this.adxCommandBarFontwareButtonShowCaption.UpdateCounter = 12;
			this.adxCommandBarFontwareButtonShowCaption.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonShowCaption_Click);
			// 
			// adxCommandBarFontwareButtonLinking
			// 
			this.adxCommandBarFontwareButtonLinking.ControlTag = "2abd493b-7f27-48c9-a1bc-c7a611a5e27a";
			this.adxCommandBarFontwareButtonLinking.Image = 13;
			this.adxCommandBarFontwareButtonLinking.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonLinking.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonLinking.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonMixed;
			this.adxCommandBarFontwareButtonLinking.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonLinking.Temporary = true;
			this.adxCommandBarFontwareButtonLinking.TooltipText = "Link barcode.";
			this.adxCommandBarFontwareButtonLinking.UpdateCounter = 18;
			this.adxCommandBarFontwareButtonLinking.Visible = false;
			this.adxCommandBarFontwareButtonLinking.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonLinking_Click);
			// 
			// adxCommandBarFontwareButtonShowCheckDigit
			// 
			this.adxCommandBarFontwareButtonShowCheckDigit.Caption = "Show Check Digit";
			this.adxCommandBarFontwareButtonShowCheckDigit.ControlTag = "295f8a20-863f-4411-83e0-e902aec46b4a";
			this.adxCommandBarFontwareButtonShowCheckDigit.Image = 1;
			this.adxCommandBarFontwareButtonShowCheckDigit.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonShowCheckDigit.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonMixed;
			this.adxCommandBarFontwareButtonShowCheckDigit.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonShowCheckDigit.Temporary = true;
			this.adxCommandBarFontwareButtonShowCheckDigit.TooltipText = "Show/Hide barcode check-digit.";
			this.adxCommandBarFontwareButtonShowCheckDigit.UpdateCounter = 21;
			this.adxCommandBarFontwareButtonShowCheckDigit.Visible = false;
			this.adxCommandBarFontwareButtonShowCheckDigit.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonShowCheckDigit_Click);
			// 
			// adxCommandBarFontwareButtonFormatPainter
			// 
			this.adxCommandBarFontwareButtonFormatPainter.Caption = "Format painter";
			this.adxCommandBarFontwareButtonFormatPainter.ControlTag = "f42a03be-0c0b-4b66-be65-b0076c7c7f16";
			this.adxCommandBarFontwareButtonFormatPainter.Image = 5;
			this.adxCommandBarFontwareButtonFormatPainter.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonFormatPainter.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonFormatPainter.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonFormatPainter.Temporary = true;
			this.adxCommandBarFontwareButtonFormatPainter.TooltipText = "Barcode Format painter.";
			this.adxCommandBarFontwareButtonFormatPainter.UpdateCounter = 21;
			this.adxCommandBarFontwareButtonFormatPainter.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonFormatPainter_Click);
			// 
			// adxCommandBarFontwareButtonUndo
			// 
			this.adxCommandBarFontwareButtonUndo.Caption = "Undo";
			this.adxCommandBarFontwareButtonUndo.ControlTag = "0ea06dab-1944-4b5c-b045-dd12e979052d";
			this.adxCommandBarFontwareButtonUndo.Image = 3;
			this.adxCommandBarFontwareButtonUndo.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonUndo.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonUndo.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
			this.adxCommandBarFontwareButtonUndo.Temporary = true;
			this.adxCommandBarFontwareButtonUndo.TooltipText = "Undo Barcode.";
			this.adxCommandBarFontwareButtonUndo.UpdateCounter = 23;
			this.adxCommandBarFontwareButtonUndo.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonUndo_Click);
			// 
			// adxCommandBarFontwareButtonBarcodeIt
			// 
			this.adxCommandBarFontwareButtonBarcodeIt.Caption = "Create Font Barcode";
			this.adxCommandBarFontwareButtonBarcodeIt.ControlTag = "ac9e1de7-5511-4830-95db-157346a60acc";
			this.adxCommandBarFontwareButtonBarcodeIt.Image = 4;
			this.adxCommandBarFontwareButtonBarcodeIt.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonBarcodeIt.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonBarcodeIt.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.adxCommandBarFontwareButtonBarcodeIt.Temporary = true;
			this.adxCommandBarFontwareButtonBarcodeIt.TooltipText = "Create font barcode.";
			this.adxCommandBarFontwareButtonBarcodeIt.UpdateCounter = 26;
			this.adxCommandBarFontwareButtonBarcodeIt.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonBarcodeIt_Click);
			// 
			// adxCommandBarFontwareButtonSwitchToActiveX
			// 
			this.adxCommandBarFontwareButtonSwitchToActiveX.Caption = "Switch to ActiveX";
			this.adxCommandBarFontwareButtonSwitchToActiveX.ControlTag = "fa035b3f-e814-404c-86cc-555e2a005101";
			this.adxCommandBarFontwareButtonSwitchToActiveX.Image = 0;
			this.adxCommandBarFontwareButtonSwitchToActiveX.ImageList = this.WBCimageList;
			this.adxCommandBarFontwareButtonSwitchToActiveX.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCommandBarFontwareButtonSwitchToActiveX.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.adxCommandBarFontwareButtonSwitchToActiveX.Temporary = true;
			this.adxCommandBarFontwareButtonSwitchToActiveX.TooltipText = "Switch to Pelmevia BarcodeMaker ActiveX toolbar.";
			this.adxCommandBarFontwareButtonSwitchToActiveX.UpdateCounter = 31;
			this.adxCommandBarFontwareButtonSwitchToActiveX.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCommandBarFontwareButtonSwitchToActiveX_Click);
			// 
			// AddinModule
			// 
			this.AddinName = "GardaLix";
			this.Description = "BarcodeMaker Addin Module";
			this.RegisterForAllUsers = true;
			this.SupportedApps = ((AddinExpress.MSO.ADXOfficeHostApp)(((AddinExpress.MSO.ADXOfficeHostApp.ohaWord | AddinExpress.MSO.ADXOfficeHostApp.ohaExcel) 
            | AddinExpress.MSO.ADXOfficeHostApp.ohaAccess)));
			this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.Shutdown);
			this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinInit);
			this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.StartupComplete);

		}

		private void adxCommandBarDropDownListSym_Disposed(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Creates the container on demand, so the base class gets one even when asked before
		/// InitializeComponent has assigned it.
		/// </summary>
		public override System.ComponentModel.IContainer GetContainer() {
            if (components == null) {
                components = new System.ComponentModel.Container();
            }

            return components;
        }
		
		/// <summary>
		/// Called by COM registration for this type. The register and unregister functions only
		/// delegate to the Add-in Express base helpers.
		/// </summary>
		[ComRegisterFunction()]
        public static void AddinRegister(Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }
        
		[ComUnregisterFunction()]
        public static void AddinUnregister(Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls() {
            base.UninstallControls();
        }

        /// <summary>
        /// Loads BarcodePaintFormat from the outgoing barcode first, so a later paint applies the
        /// previous barcode's colours to another one. The outgoing COM reference is released unless
        /// it is dispQueryBarcode, which lives until Shutdown. When there is no outgoing barcode,
        /// or it is dispQueryBarcode, the copy is taken from the new barcode instead. Passing null
        /// or dispQueryBarcode then leaves the buffer marked as not applicable.
        /// </summary>
        private void SetCurrentBarcode(QuadeTiaX newBarcode) 
        {
            if ( CurrentBarcode != null && CurrentBarcode != dispQueryBarcode)
            {
                BarcodePaintFormat.CopyFrom(CurrentBarcode, dispQueryBarcode);
                Marshal.ReleaseComObject(CurrentBarcode);
                CurrentBarcode = newBarcode;
            }
            else
            {
                CurrentBarcode = newBarcode;
                BarcodePaintFormat.CopyFrom(CurrentBarcode, dispQueryBarcode);
            }
        }
        /// <summary>
        /// Reports whether any ActiveX bar value differs from the prevState snapshot. Buttons
        /// compare as pressed (msoButtonDown) or not.
        /// </summary>
        private bool ToolbarChanged()
        {
            bool bChange = this.prevState == null ||
                this.prevState.Symbology != this.adxCommandBarDropDownListSym.ListIndex ||
                this.prevState.PointSize != this.adxCommandBarComboBoxSize.Text ||
                this.prevState.Resolution != this.adxCommandBarDropDownListRes.ListIndex ||
                this.prevState.bcwidth!= this.adxCommandBarComboBoxDensity.Text ||
                this.prevState.bCaption != (this.adxCommandBarButtonCaption.State == 
                            AddinExpress.MSO.ADXMsoButtonState.msoButtonDown) ||
                this.prevState.bCheckDigit != (this.adxCommandBarButtonCD.State == 
                            AddinExpress.MSO.ADXMsoButtonState.msoButtonDown) ||
                this.prevState.bShowCheckDigit != (this.adxCommandBarButtonSHCD.State == 
                            AddinExpress.MSO.ADXMsoButtonState.msoButtonDown);
            return bChange;
        }

        /// <summary>
        /// Copies the ActiveX bar into prevState. Disabled controls are skipped, so settings the
        /// current symbology cannot change keep their last snapshot rather than whatever the
        /// disabled control shows. Symbology is always copied.
        /// </summary>
        private void SaveToolbarState()
        {
            this.prevState.Symbology = this.adxCommandBarDropDownListSym.ListIndex;

            if (this.adxCommandBarComboBoxSize.Enabled)
                this.prevState.PointSize = this.adxCommandBarComboBoxSize.Text;

            if (this.adxCommandBarDropDownListRes.Enabled)
                this.prevState.Resolution = this.adxCommandBarDropDownListRes.ListIndex;

            if (this.adxCommandBarButtonCaption.Enabled)
                this.prevState.bCaption =  this.adxCommandBarButtonCaption.State == 
                                AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;

            if (this.adxCommandBarButtonCD.Enabled)
                this.prevState.bCheckDigit =  this.adxCommandBarButtonCD.State == 
                                AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;

            if (this.adxCommandBarButtonSHCD.Enabled)
                this.prevState.bShowCheckDigit = this.adxCommandBarButtonSHCD.State == 
                                AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;

            if (this.adxCommandBarComboBoxDensity.Enabled)
                this.prevState.bcwidth = this.adxCommandBarComboBoxDensity.Text;

            return;
        }

        /// <summary>
        /// Writes prevState back into the ActiveX bar without checking Enabled. Undo then calls
        /// SetBarcode to push the restored values to CurrentBarcode.
        /// </summary>
        private void ResetToolbar()
        {
            this.adxCommandBarDropDownListSym.ListIndex = this.prevState.Symbology;
            this.adxCommandBarComboBoxSize.Text = this.prevState.PointSize;
            this.adxCommandBarDropDownListRes.ListIndex = this.prevState.Resolution;

            if (this.prevState.bCheckDigit)
                this.adxCommandBarButtonCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            else
                this.adxCommandBarButtonCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

            if (this.prevState.bShowCheckDigit)
                this.adxCommandBarButtonSHCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            else
                this.adxCommandBarButtonSHCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

            if (this.prevState.bCaption)
                this.adxCommandBarButtonCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            else
                this.adxCommandBarButtonCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

            // An empty width snapshot falls back to "20", entry 4 of the list 8, 15, 18, 20, 24,
            // 36, 42.
            if (this.prevState.bcwidth!="")
                this.adxCommandBarComboBoxDensity.Text = this.prevState.bcwidth;
            else
            {
                this.adxCommandBarComboBoxDensity.Text = "20";
                this.adxCommandBarComboBoxDensity.ListIndex = 4;
            }
            return;
        }

        /// <summary>
        /// Loads CurrentBarcode's settings into the ActiveX bar and snapshots them with
        /// SaveToolbarState. Returns false only when there is no current barcode. An exception from
        /// the barcode stops the sync part way, skips the snapshot and still returns true.
        /// </summary>
        private bool SetToolBar() {
            if (CurrentBarcode == null) {
                EnableDisableToolbar();
                return false;
            }
            try {
                // The symbology is matched by name. GetSymName returns the same names
                // StartupComplete put in the list, and the 0-based IndexOf plus 1 gives the
                // 1-based ListIndex. The third listed name therefore gives ListIndex 3, and an
                // unknown name gives 0.
                string sName=CurrentBarcode.GetSymName((uint)CurrentBarcode.Symbology);
                this.adxCommandBarDropDownListSym.UpdateControlObj(this);
                this.adxCommandBarDropDownListSym.ListIndex = 
                    this.adxCommandBarDropDownListSym.Items.IndexOf(sName) + 1;
                this.adxCommandBarDropDownListSym.UpdateControlObj(this);
                EnableDisableToolbar();

                if (CurrentBarcode.CheckDigit)
                    this.adxCommandBarButtonCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                else
                    this.adxCommandBarButtonCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                if (CurrentBarcode.ShwChkDigit)
                    this.adxCommandBarButtonSHCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                else
                    this.adxCommandBarButtonSHCD.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                // Any nonzero Caption counts as shown. SetBarcode writes 2 for shown and 0 for
                // hidden.
                if (CurrentBarcode.Caption > 0)
                    this.adxCommandBarButtonCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                else
                    this.adxCommandBarButtonCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

                uint nPtSize = CurrentBarcode.GetPtSize();
                this.adxCommandBarComboBoxSize.Text = nPtSize.ToString();

                // GetRelativeRes is 0-based while the list is 1-based, so 0 selects ListIndex 1
                // ("High"). SetBarcode subtracts the 1 again.
                uint nRelRes = CurrentBarcode.GetRelativeRes();
                if ( this.adxCommandBarDropDownListRes.Enabled)
                    this.adxCommandBarDropDownListRes.ListIndex = (int)nRelRes + 1;

                // A width of 0 or less falls back to "20", list entry 4.
                float fWidth = CurrentBarcode.BarWidth;
                if ( fWidth > 0.0)
                    this.adxCommandBarComboBoxDensity.Text = fWidth.ToString();
                else{
                    this.adxCommandBarComboBoxDensity.Text = "20";
                    this.adxCommandBarComboBoxDensity.ListIndex = 4;
                }           
                SaveToolbarState();
            }
            catch (Exception) {
            }
            return true;
        }

        /// <summary>
        /// Sets Enabled on the underlying Office combo box behind the Add-in Express control.
        /// Nothing changes while ControlObj is null. The overload below does the same for drop-down
        /// lists, which Office also exposes as CommandBarComboBox.
        /// </summary>
        private void EnableDisableComboBox(AddinExpress.MSO.ADXCommandBarComboBox cmb, bool bEnable)
        {
            if (cmb.ControlObj != null) {
                Office.CommandBarComboBox commandBarComboBox = 
                    (Office.CommandBarComboBox)cmb.ControlObj;
                Office._CommandBarComboBox commandBarComboBoxObj = (Office._CommandBarComboBox)commandBarComboBox;
                commandBarComboBoxObj.Enabled = bEnable;
            }
        }

        private void EnableDisableComboBox(AddinExpress.MSO.ADXCommandBarDropDownList cmb, bool bEnable)
        {
            if (cmb.ControlObj != null) {
                Office.CommandBarComboBox commandBarComboBox = 
                    (Office.CommandBarComboBox)cmb.ControlObj;
                Office._CommandBarComboBox commandBarComboBoxObj = (Office._CommandBarComboBox)commandBarComboBox;
                commandBarComboBoxObj.Enabled = bEnable;
            }
        }

		/// <summary>
		/// Sets which ActiveX bar controls are enabled, from the CanChange flags of CurrentBarcode
		/// or, when there is none, of dispQueryBarcode. It does nothing in Word with no open
		/// document or in Excel with no workbook. In Excel it also shows the ActiveX bar and hides
		/// the fonts bar.
		/// </summary>
		private void EnableDisableToolbar() {
            if (WordApp != null && WordApp.Documents.Count == 0)
                return;
            if (ExcelApp != null)
            {
                if (ExcelApp.Workbooks.Count == 0)
                    return;
                this.adxWBCCommandBar.Visible = true;
                this.adxCommandBarFontware.Visible = false;
            }

			// Past the early returns, the symbology list and Create are enabled in every case.
			EnableDisableComboBox(this.adxCommandBarDropDownListSym, true);
			this.adxCommandBarButtonCreate.Enabled=true;
			if ( CurrentBarcode != null ) {
                this.adxCommandBarButtonCaption.Enabled = CurrentBarcode.bCaptionCanChange;
				this.adxCommandBarButtonCD.Enabled=CurrentBarcode.bCKDigitCanChange;
				this.adxCommandBarButtonSHCD.Enabled=CurrentBarcode.bShwCKDigitCanChange;
				EnableDisableComboBox(adxCommandBarComboBoxSize, CurrentBarcode.bSizeCanChange);
				EnableDisableComboBox(adxCommandBarDropDownListRes, CurrentBarcode.bDensityCanChange);
				EnableDisableComboBox(adxCommandBarComboBoxDensity, CurrentBarcode.bDensityCanChange);
                this.adxCommandBarButtonEdit.Enabled = true; 		
                this.adxCommandBarButtonPaint.Enabled = true; 		
                // Linking depends on the host. Access gets no link; Excel links to a cell; Word
                // needs a mail merge data source on the active document.
                if ( this.ExcelApp == null && this.WordApp == null)
                    this.adxCommandBarButtonLink.Enabled = false;
                else
                {
                    if ( this.ExcelApp != null)
                    {
                        this.adxCommandBarButtonLink.Enabled = true;
                        // Image 12 (blink.bmp) marks a linked barcode and image 13 (ublink.bmp) an
                        // unlinked one.
                        if ( CurrentBarcode.sLink.Length > 0)
                            this.adxCommandBarButtonLink.Image = 12;
                        else
                            this.adxCommandBarButtonLink.Image = 13;
                    }
                    if ( this.WordApp != null )
                    {

                        // Reading MailMerge.DataSource can throw; the catch treats that as having
                        // no data source.
                        try
                        {
                            Word._Document doc = this.WordApp.ActiveDocument;
                            if ( doc.MailMerge.DataSource != null )
                            {
                                this.adxCommandBarButtonLink.Enabled = true;
                            }
                            else
                            {
                                this.adxCommandBarButtonLink.Enabled = false;
                            }
                        }
                        catch (Exception)
                        {
                            this.adxCommandBarButtonLink.Enabled = false; 		
                        }
                    }
                }

			} else {
                // With no selected barcode, dispQueryBarcode gets a sample value and the chosen
                // symbology, so its CanChange flags describe what a new barcode would allow.
                // SetBarcode skips its own EnableDisableToolbar call for dispQueryBarcode, which
                // keeps this from recursing. Edit and Link need a selected barcode and are
                // disabled.
                SetBarcode("12345", dispQueryBarcode);
                this.adxCommandBarButtonCaption.Enabled = dispQueryBarcode.bCaptionCanChange;
                this.adxCommandBarButtonCD.Enabled = dispQueryBarcode.bCKDigitCanChange;
                this.adxCommandBarButtonSHCD.Enabled = dispQueryBarcode.bShwCKDigitCanChange;
				EnableDisableComboBox(adxCommandBarComboBoxSize, dispQueryBarcode.bSizeCanChange);
				EnableDisableComboBox(adxCommandBarDropDownListRes, dispQueryBarcode.bDensityCanChange);
				EnableDisableComboBox(adxCommandBarComboBoxDensity, dispQueryBarcode.bDensityCanChange);
                this.adxCommandBarButtonEdit.Enabled = false; 		
                this.adxCommandBarButtonLink.Enabled = false; 		
            }
		}

        /// <summary>
        /// Used once at startup on dispQueryBarcode before it becomes the first CurrentBarcode, so
        /// SetToolBar shows Code 128 with the check digit hidden. If one property throws, the
        /// properties after it stay unset.
        /// </summary>
        private void SetBarcodeDefaults(QuadeTiaX bc)
        {
            try {
				bc.ShwChkDigit = false;
				bc.Caption = 1;
				bc.SelectSymByName("Code 128");
			} catch (Exception) {
			}
        }

        /// <summary>
        /// Pushes the whole ActiveX bar onto CurrentBarcode and leaves its value unchanged.
        /// </summary>
        private void SetBarcode()
        {
            SetBarcode("", CurrentBarcode);
        }

        /// <summary>
        /// Applies the ActiveX bar to dispBarcode, or to CurrentBarcode when dispBarcode is null,
        /// and does nothing when both are null. An empty sValue keeps the barcode's value. Size,
        /// resolution and width are applied only when their controls are enabled. Check digit,
        /// caption and any pending format paint are always applied. An exception stops the method
        /// at that step and is swallowed.
        /// </summary>
        private void SetBarcode(string sValue, QuadeTiaX dispBarcode)
        {
            QuadeTiaX curBc = null;
            if ( dispBarcode != null)
                curBc = dispBarcode;
            else if ( CurrentBarcode != null )
                curBc = CurrentBarcode;
            else
                return;
            try {
                if (sValue.Length > 0)
                    curBc.Value = sValue;
                
                // The symbology is set before EnableDisableToolbar runs, so the CanChange flags it
                // reads belong to the newly chosen symbology.
                curBc.SelectSymByName(this.adxCommandBarDropDownListSym.Text);
                if ( curBc != dispQueryBarcode )
                    EnableDisableToolbar();

                // The point-size text is multiplied by 20 to give Size, so "24" becomes 480.
                const int nScaleFactor = 20;
                if (this.adxCommandBarComboBoxSize.Enabled) {
                    // Unparsable size text leaves the barcode's size as it is instead of aborting
                    // SetBarcode.
                    int nPtSize;
                    if (int.TryParse(this.adxCommandBarComboBoxSize.Text, out nPtSize))
                        curBc.Size = (short)(nPtSize* nScaleFactor);
                }

                if (this.adxCommandBarDropDownListRes.Enabled){
                    // The 1-based ListIndex (High, Medium, Low) less 1 is the relative resolution,
                    // as SetToolBar adds 1 when reading it back.
                    int nRelRes = this.adxCommandBarDropDownListRes.ListIndex;
                    curBc.SetRelativeRes((uint)nRelRes - 1);
                }

                if (this.adxCommandBarComboBoxDensity.Enabled) {
                    // Width text that cannot be parsed falls back to 20, and SetBarcodeWidth is
                    // still called with it.
                    float fWidth = 20.0f;
                    try
                    {
                        fWidth=(float)Convert.ToDouble(this.adxCommandBarComboBoxDensity.Text);
                    }
                    catch (Exception)
                    {
                    }
                    curBc.SetBarcodeWidth(fWidth);
                }

                curBc.CheckDigit = 
                    this.adxCommandBarButtonCD.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                curBc.ShwChkDigit = 
                    this.adxCommandBarButtonSHCD.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;

                // A pressed paint button applies the buffered colours before the caption is set;
                // ApplyTo skips dispQueryBarcode.
                if ( this.adxCommandBarButtonPaint.State ==  AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                {
                    BarcodePaintFormat.ApplyTo(curBc);
                }

                if (this.adxCommandBarButtonCaption.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                {
                    curBc.Caption=2;
                    // Only during creation does the caption size follow the bar size: half of Size
                    // divided by 20, so Size 480 gives 12.
                    if ( this.m_bInCreate && this.CurrentBarcode != null)
                        curBc.CaptionPtSize = (short)((this.CurrentBarcode.Size/2)/nScaleFactor);
                }
                else
                    curBc.Caption=0;
            } catch (Exception) {
            }
        }
      
        /// <summary>
        /// True for the whole of adxCommandBarButtonCreate_Click. OnWordSelectionChange returns
        /// early while it is set, and SetBarcode reads it to size the caption.
        /// </summary>
        bool m_bInCreate=false;

        /// <summary>
        /// Uses CurrentBarcode as the target.
        /// </summary>
        private bool FormatPaint()
        {
            return FormatPaint(this.CurrentBarcode);
        }

        /// <summary>
        /// When the paint button is pressed, this applies the bar and the buffered colours to
        /// dispBarcode, releases the button and returns true. Callers then skip SetToolBar, so the
        /// bar keeps the painted settings instead of reading the target's old ones.
        /// </summary>
        private bool FormatPaint(QuadeTiaX dispBarcode)
        {
             if ( this.adxCommandBarButtonPaint.State ==  AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                {
                    SetBarcode("", dispBarcode);
                    this.adxCommandBarButtonPaint.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                    return true;
                }
             return false;
        }

		private string m_FormatPaintFormula;

        /// <summary>
        /// Reverses the last recorded action. After a create, an Excel cell selection is deleted as
        /// a range; any other selection, such as the new control, is removed with a Delete
        /// keystroke. After an attribute change, the toolbar snapshot is restored and reapplied to
        /// CurrentBarcode.
        /// </summary>
        public void Undo()
        {
            if ( this.m_Undo == UndoType.UndoCreate)
            {
                if ( this.ExcelApp.Selection is Excel.Range) 
                {
                    Excel.Range rng = (Excel.Range)ExcelApp.Selection;
                    rng.Delete(Type.Missing);
                }
                else
                    ExcelApp.SendKeys("{DEL}", true);
            }
            else if (this.m_Undo == UndoType.UndoAttrib)
            {
                this.ResetToolbar();
                this.SetBarcode();
            }
        }

        /// <summary>
        /// Runs once the host has loaded the add-in. The first block prepares the ActiveX bar: it
        /// fills the symbology list from dispQueryBarcode, gives it defaults and makes it
        /// CurrentBarcode so the bar shows them. The second block installs the mouse hook for the
        /// host and renames the bars. Each block reports its own failure, so a failure in the first
        /// does not stop the second.
        /// </summary>
        private void StartupComplete(object sender, EventArgs e) {
            try {
				if ( this.WordApp != null )
                {
	                this.adxCommandBarButtonLink.Image=14;
                    adxCommandBarFontware.Visible = false;
                }

                if ( this.ExcelApp != null )
                {
                    // Excel 2000 reports "9.0". The flag gates the window check and the VBA module
                    // that CreateExcel2000XLA installs.
                    this.bExcel2000 = this.ExcelApp.Version == "9.0";
                    this.CreateExcel2000XLA(); 
                }

                this.dispQueryBarcode.Activate();
                uint nNumSyms = dispQueryBarcode.GetNumSymbologies();
				// Symbologies are numbered from 1 up to GetNumSymbologies. Empty names are
				// skipped, and a name the list rejects is ignored.
				for ( uint i=1; i <= nNumSyms; ++i){
                    string sName = dispQueryBarcode.GetSymName(i);
                    if ( sName.Length > 0)
                    {
                        try
                        {
                            this.adxCommandBarDropDownListSym.Items.Add(sName);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                this.SetBarcodeDefaults(this.dispQueryBarcode);
                this.SetCurrentBarcode(this.dispQueryBarcode);
                this.SetToolBar();
                // Excel starts with the fonts bar's defaults. Other hosts show only the ActiveX
                // bar and hide its switch-to-fonts button, since the fonts bar is Excel only.
                if (this.ExcelApp != null)
                {
                    this.SetupExcelFontwareToolbar();
                }
                else
                {
                    this.adxWBCCommandBar.Visible = true;
                    this.adxCommandBarFontware.Visible = false;
                    adxCommandBarButtonSwitchToFonts.Visible = false;
                }
			} catch (Exception exc) {

                System.Windows.Forms.MessageBox.Show("Exception occurred in StartupComplete() \n\n" +
                    exc.Message + "\n\nStack:" +
                    exc.StackTrace + "\n\nInner exception:" +
                    exc.InnerException + "\n\nSource:" +
                    exc.Source + "\n\nTarget Site:" +
                    exc.TargetSite);
            }

			try {
	            if (this.ExcelApp != null){
					this.m_mouseHook = new Pelmevia.Hooks.MouseActivityHook(true);
					this.m_mouseHook.OnMouseActivity +=new System.Windows.Forms.MouseEventHandler(this.OnExcelMouseClick);
				}
				else if ( this.AccessApp != null){
					// Access also copies the add-in database and writes the wizard keys before it
					// hooks mouse clicks.
					this.adxCommandBarFontware.Visible = false;
					this.adxWBCCommandBar.Visible = true;
					this.CreateAddinDatabase();
					this.m_mouseHook = new Pelmevia.Hooks.MouseActivityHook(true);
					this.m_mouseHook.OnMouseActivity +=new System.Windows.Forms.MouseEventHandler(this.OnAccessMouseClick);
				}
				else if ( this.WordApp != null){
					this.m_mouseHook = new Pelmevia.Hooks.MouseActivityHook(true);
					this.m_mouseHook.OnMouseActivity +=new System.Windows.Forms.MouseEventHandler(this.OnWordMouseClick);
                }
                // The hook keeps a reference back to this module.
                this.m_mouseHook.barcodeAddin = this;
                this.LoadLanguageStrings();
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Exception occurred in StartupComplete() \n\n" +
                    exc.Message + "\n\nStack:" +
                    exc.StackTrace + "\n\nInner exception:" +
                    exc.InnerException + "\n\nSource:" +
                    exc.Source + "\n\nTarget Site:" +
                    exc.TargetSite);
            }
        }
		
        /// <summary>
        /// Returns the activated QuadeTiaX behind the active control of the current form or report,
        /// looked up by CurrentObjectName among the open ones. Returns null when the current object
        /// is neither a form nor a report, when its active control is not a barcode, or when any
        /// lookup throws.
        /// </summary>
        private QuadeTiaX AccessFindCurrentBarcode()
        {
            QuadeTiaX bc = null;
            if (this.AccessApp.CurrentObjectType == Pelmevia.Access9.Interop.Access.AcObjectType.acForm &&
                                        this.AccessApp.Forms.Count > 0)
            {
                try
                {
                    Access.Form form  = this.AccessApp.Forms[this.AccessApp.CurrentObjectName];
                    Access._Control ctrl = form.ActiveControl;
                    if (ctrl.Object != null && ctrl.Object is QuadeTiaX )
                    {
                        bc = ctrl.Object as QuadeTiaX;
                        bc.Activate();
                    }
                }
                catch ( Exception) {
                }
            } 
            else if (this.AccessApp.CurrentObjectType == Pelmevia.Access9.Interop.Access.AcObjectType.acReport &&
                                this.AccessApp.Reports.Count > 0)
            {
                try
                {
                    Access.Report report = this.AccessApp.Reports[this.AccessApp.CurrentObjectName];
                    Access._Control ctrl = report.ActiveControl;
                    if (ctrl.Object != null &&  ctrl.Object is QuadeTiaX )
                    {
                        bc = ctrl.Object as QuadeTiaX;
                        bc.Activate();
                    }
               }
                catch ( Exception) {
                }
            }
            return bc;
        }

        /// <summary>
        /// Stops the mouse hook first, so no click handler runs once the barcode is released. It
        /// then calls DoVerb on dispQueryBarcode with a fixed handle value and releases the
        /// wrapper. The forced collection and WaitForPendingFinalizers then run finalizers for any
        /// other wrappers still pending.
        /// </summary>
        private void Shutdown(object sender, System.EventArgs e) {
            try {
                if (this.m_mouseHook != null)
                {
                    this.m_mouseHook.Stop(true,true);
                    this.m_mouseHook = null;
                }

                int ir = 0;
                if ( this.dispQueryBarcode != null )
                {
                    Microsoft.VisualStudio.OLE.Interop.IOleObject spOle =
                        (Microsoft.VisualStudio.OLE.Interop.IOleObject)this.dispQueryBarcode;
                    IntPtr t = new System.IntPtr(-999);
                    Microsoft.VisualStudio.OLE.Interop.RECT[] vRect = null;
                    spOle.DoVerb(0, null, null, 0, t, vRect);
                    // ReleaseComObject returns the remaining count, so looping until it reaches 0
                    // drops every reference this process holds on the wrapper.
                    do{
                        ir=Marshal.ReleaseComObject(this.dispQueryBarcode);
                        } while(ir != 0);
                    this.dispQueryBarcode = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            } catch (Exception exc) {
				System.Windows.Forms.MessageBox.Show("AddInModule.Shutdown() has thrown exception\n\n" +
					exc.Message);
			}
		}


		/// <summary>
		/// Off-document barcode created in the constructor. SetCurrentBarcode never releases it,
		/// and BarcodePaintFormat never copies from it or applies to it.
		/// </summary>
		QuadeTiaX dispQueryBarcode;

		/// <summary>
		/// Toggles the paint button. Pressing it copies the current barcode's colours into
		/// BarcodePaintFormat. The next barcode selected in any host then receives them through
		/// FormatPaint, which also releases the button.
		/// </summary>
		private void adxCommandBarButtonPaint_Click(object sender) {
			if(this.adxCommandBarButtonPaint.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown){
                this.adxCommandBarButtonPaint.State=AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
            }else {
                this.adxCommandBarButtonPaint.State=AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                if (this.CurrentBarcode != null)
                    BarcodePaintFormat.CopyFrom(this.CurrentBarcode, this.dispQueryBarcode);
            }
        }
		/// <summary>
		/// Shared by the symbology, size, resolution, caption and check-digit controls. Only
		/// buttons toggle: for list and combo controls the cast throws and the empty catch lets the
		/// handler continue. With a current barcode the bar is applied and recorded as an attribute
		/// undo; without one the bar is resynced through SetToolBar.
		/// </summary>
		private void OnToolbarChanged(object sender) {
            try {
                AddinExpress.MSO.ADXCommandBarButton adxButton=(AddinExpress.MSO.ADXCommandBarButton)sender;
                if ( adxButton.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                    adxButton.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                else
                    adxButton.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            } catch  {
            }
			if ( this.CurrentBarcode != null) {
				SetBarcode();
				SetUndo(UndoType.UndoAttrib);
			}else {
				SetToolBar();
            }
		}
		
		/// <summary>
		/// The ActiveX bar is snapshotted into prevState before it is hidden in favour of the fonts
		/// bar.
		/// </summary>
		private void adxCommandBarButtonSwitchToFonts_Click(object sender) {
            try
            {
                this.SaveToolbarState();
                this.adxWBCCommandBar.Visible=false;
                this.adxCommandBarFontware.Visible=true;
            }
            catch (Exception)
            {
            }
        }

        private bool InvalidateDemo()
        {
            return InvalidateDemo(this.CurrentBarcode);
        }

        /// <summary>
        /// Returns whether the bit masked by BCFI_DEMO is set in dwReserved, and if so calls
        /// InvalidateBarcode. For example, a dwReserved of 0x400001 has the bit and 0x000001 does
        /// not. The overload without arguments dereferences CurrentBarcode.
        /// </summary>
        private bool InvalidateDemo(QuadeTiaX testBC)  
        {
            bool bDemo = ((uint)testBC.dwReserved & BCFI_DEMO) > 0;
            if ( bDemo )
                testBC.InvalidateBarcode();
            return bDemo;
        }
        
        /// <summary>
        /// m_bInCreate brackets the whole insertion, so OnWordSelectionChange leaves CurrentBarcode
        /// alone and SetBarcode sizes the caption. Excel and Word need an open workbook or
        /// document. In Access the barcode button copied from the Toolbox performs the insertion.
        /// </summary>
        private void adxCommandBarButtonCreate_Click(object sender) {
            this.m_bInCreate=true;
			if ( ExcelApp != null) {
                if ( ExcelApp.Workbooks.Count == 0) {
                    this.m_bInCreate=false;
                    return;
                }
                ExcelCreate();
			} else if ( WordApp != null) {
                if ( WordApp.Documents.Count == 0) {
                    this.m_bInCreate=false;
                    return;
                }
                WordCreate();
                if ( CurrentBarcode != null )
                {
                    // Word barcodes are flagged as externally created and activated after
                    // WordCreate, as Excel's are inside ExcelCreate.
                    CurrentBarcode.bExternalCreate = true;
                    CurrentBarcode.Activate();
                    this.InvalidateDemo();
                }
			} else if ( AccessApp != null) {
                AccessCreate();
                if ( CurrentBarcode != null )
                {
                    CurrentBarcode.Activate();
                    this.InvalidateDemo();
                }
            }
            if ( this.CurrentBarcode != null )
                this.EnableDisableToolbar();
            this.m_bInCreate=false;
        }

		/// <summary>
		/// Decides which hosts get the bars, using the key read from gcs_HKLM_SOFTWARE_OPTIONS. A
		/// valid key gives the ActiveX bar to Word and Excel and keeps the fonts bar in Excel.
		/// Access is added only when the queried feature is present, and Access is then also set to
		/// load at startup. An invalid key removes both bars from every host.
		/// </summary>
		private void AddinInit(object sender, EventArgs e) {
            try
            {
                Pelmevia.Utility.PelmeviaLicenseKey.PelmeviaKey key = new Pelmevia.Utility.PelmeviaLicenseKey.PelmeviaKey(Registry.LocalMachine, gcs_HKLM_SOFTWARE_OPTIONS);

                if (key.Validate(5)) 
                {
                    this.adxWBCCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaWord | AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
                    if( key.QueryFeature(Pelmevia.Utility.PelmeviaLicenseKey.PelmeviaKey.FeatureGroup.GroupRsrv, 2) )
                    {
                        this.adxWBCCommandBar.SupportedApps |= AddinExpress.MSO.ADXOfficeHostApp.ohaAccess;
                        this.SetDefaultMSAccessBehavior();
                    }
                    this.adxCommandBarFontware.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
                }
                else
                {
                    this.adxCommandBarFontware.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaNone;
                    this.adxWBCCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaNone;
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("An exception occurred in AddinInit() \n\n" +
                    exc.Message );
            }
		}

        /// <summary>
        /// Activates the selected barcode control through the running host's own interface. The
        /// Edit button and OnLButtonDblClick both use it.
        /// </summary>
        private void ActivateCurrentBarcode()
        {
            if ( this.WordApp != null )
                WordEditSelection();
            else if ( this.ExcelApp != null )
                ExcelEditSelection();
            else if ( this.AccessApp != null)
                AccessEditSelection();  
        }

		private void adxCommandBarButtonEdit_Click(object sender) {
            ActivateCurrentBarcode();
        }
 		
		/// <summary>
		/// Measures a barcode for the given text on dispQueryBarcode, using the ActiveX bar's
		/// current settings. GetNaturalExtent is called, then DrawnWidth and DrawnHeight are
		/// divided by 20 and 5 is added to each. DrawnWidth 2000 and DrawnHeight 600 give 105 by
		/// 35. If either value is 0, the result is 72 by 12.
		/// </summary>
		private Microsoft.VisualStudio.OLE.Interop.POINT GetCurrentBarcodeExtents(string sBarcode) {
			Microsoft.VisualStudio.OLE.Interop.POINT rcsz = new Microsoft.VisualStudio.OLE.Interop.POINT();
			rcsz.x = 0;
			rcsz.y = 0;
            SetBarcode(sBarcode, dispQueryBarcode);

			Microsoft.VisualStudio.OLE.Interop.IViewObjectEx ipVObjEx =
				(Microsoft.VisualStudio.OLE.Interop.IViewObjectEx)dispQueryBarcode;


			Microsoft.VisualStudio.OLE.Interop.DVTARGETDEVICE[] device = 
						new Microsoft.VisualStudio.OLE.Interop.DVTARGETDEVICE[1]; 

			Microsoft.VisualStudio.OLE.Interop.DVEXTENTINFO[] dvextInfo =
						new Microsoft.VisualStudio.OLE.Interop.DVEXTENTINFO[1]; 

			Microsoft.VisualStudio.OLE.Interop.SIZEL[] sizl = 
						new Microsoft.VisualStudio.OLE.Interop.SIZEL[1];

										
			ipVObjEx.GetNaturalExtent(1, -1, device, IntPtr.Zero, dvextInfo, sizl); 
			
	        if (dispQueryBarcode.DrawnWidth != 0.0 && dispQueryBarcode.DrawnHeight != 0.0)
			{
				rcsz.x = (int)(dispQueryBarcode.DrawnWidth / 20.0) + 5;
			    rcsz.y = (int)(dispQueryBarcode.DrawnHeight / 20.0) + 5;
			}
			else
			{
				rcsz.x = 72;
			    rcsz.y = 12;

			}
            // GetIUnknownForObject adds a reference, and this Release gives it back.
            Marshal.Release(Marshal.GetIUnknownForObject(ipVObjEx));
            return rcsz;
		}

   		/// <summary>
   		/// The undo type is recorded first. A create snapshots the toolbar; a toolbar change keeps the
   		/// snapshot taken before it (SetToolBar's), so ResetToolbar restores the toolbar as it was.
   		/// </summary>
   		private void SetUndo(UndoType type){
			m_Undo=type;
            if (type != UndoType.UndoAttrib)
                SaveToolbarState();
			SetExcelUndo(type);
		}
        /// <summary>
        /// Makes the barcode in Word's selection current, checking inline shapes first and floating
        /// shapes otherwise. bInSelChange blocks reentry, and m_bInCreate skips the method during
        /// creation; those early returns leave CurrentBarcode unchanged. When no barcode is found,
        /// or every lookup throws, CurrentBarcode is cleared.
        /// </summary>
        private void OnWordSelectionChange(object sender, object hostObj)
        {
            bool bBarcodeSel=false;
            try {
                if (this.bInSelChange)
                    return;
                if ( this.m_bInCreate )
                    return;
                if ( this.WordApp == null )
                    return;
                if ( this.WordApp.Selection == null )
                    return;
                this.bInSelChange=true;
                if ( this.WordApp.Selection.InlineShapes.Count > 0)
                {
                    // Only the first inline shape of the selection is examined.
                    System.Collections.IEnumerator e=this.WordApp.Selection.InlineShapes.GetEnumerator();
                    e.MoveNext();
                    Word.InlineShape sp=(Word.InlineShape)e.Current;
                    if ( sp.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME )
                    {
                        QuadeTiaX bc=(QuadeTiaX)sp.OLEFormat.Object;
                        // A different barcode is activated, made current, and then either painted
                        // or read into the toolbar. For the same barcode, the wrapper just
                        // obtained is released instead.
                        if ( !bc.Equals(this.CurrentBarcode) ){
                            bc.Activate();
                            this.SetCurrentBarcode(bc);
                            if ( !this.FormatPaint() )
                                this.SetToolBar();
                        }
                        else
                            Marshal.ReleaseComObject(bc);
                        bBarcodeSel=true;
                    }
                }
                else
                    bBarcodeSel = this.SelectWordShape(bBarcodeSel);
            }
            catch (Exception)
            {
                bBarcodeSel = this.SelectWordShape(bBarcodeSel);
            }

            if (!bBarcodeSel) 
                this.SetCurrentBarcode(null);
            this.bInSelChange=false;
        }

        /// <summary>
        /// Floating-shape counterpart of the inline check. It examines the first shape in the
        /// selection's ShapeRange and returns true if that shape is a barcode; otherwise it returns
        /// bBarcodeSel unchanged. A barcode found here becomes current without being activated
        /// first.
        /// </summary>
        private bool SelectWordShape(bool bBarcodeSel)
        {
            try {
                // Word shape selection 
                if ( this.WordApp.Selection.ShapeRange.Count > 0)
                {
                    System.Collections.IEnumerator e=this.WordApp.Selection.ShapeRange.GetEnumerator();
                    e.MoveNext();
                    Word.Shape sp=(Word.Shape)e.Current;
                    if ( sp.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME )
                    {
                        QuadeTiaX bc=(QuadeTiaX)sp.OLEFormat.Object;
                        if ( !bc.Equals(this.CurrentBarcode) ) {
                            this.SetCurrentBarcode(bc);
                            if ( !this.FormatPaint() )
                                this.SetToolBar();
                        }
                        else
                            Marshal.ReleaseComObject(bc);
                        bBarcodeSel = true;
                    }
                }
            }
            catch (Exception)   {
            }
            return bBarcodeSel;
        }

		private void WordCreate() {
		    Word.Document doc = this.WordApp.ActiveDocument;

            Object oProgID=gcs_WBC_CONTROL_NAME;
            
			Word.Range rng = WordApp.Selection.Range;
            string sText = "";
            if ( rng.Text != null)
            {
                sText=rng.Text;
                if ( sText.Length > 0 && sText[0] == (char)1)
                    sText=sText.Substring(1);
                if (sText.Length > 0 && sText[sText.Length-1] == '\r')
                    sText = sText.Remove(sText.Length-1);
            }

			// The text is removed before measuring and inserting, so the control takes the
			// selection's place.
			rng.Text ="";

			Microsoft.VisualStudio.OLE.Interop.POINT rcsz=this.GetCurrentBarcodeExtents(sText);
			Object vl = rng;
			rcsz.x+=15; rcsz.y+=15;

			if ( doc.FormsDesign == false)
				doc.ToggleFormsDesign();

            Word.InlineShape inlShp = doc.InlineShapes.AddOLEControl(ref oProgID, ref vl);

			((QuadeTiaX)inlShp.OLEFormat.Object).Activate();

            this.SetCurrentBarcode((QuadeTiaX)inlShp.OLEFormat.Object); 
            this.SetBarcode(sText, null);

            inlShp.Height = rcsz.y;
			inlShp.Width = rcsz.x;
			SetUndo(UndoType.UndoCreate);
		}

		/// <summary>
		/// Activates the barcode in Word's selection. The floating-shape path runs first, and
		/// inline shapes are tried only when that path throws. An empty shape range, or a first
		/// shape that is not a barcode, ends the method without trying inline shapes.
		/// </summary>
		private void WordEditSelection() {
			if (this.WordApp.Selection == null)
				return;
			try{
				// Word shape selection 
				if ( this.WordApp.Selection.ShapeRange.Count > 0)
				{
					System.Collections.IEnumerator myEnum=this.WordApp.Selection.ShapeRange.GetEnumerator();
					myEnum.MoveNext();
					Word.Shape ctrl=(Word.Shape)myEnum.Current;
					if ( ctrl.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME )
					{
						ctrl.Activate();
						return;
					}
				}
			}catch (Exception){
				// word inlineshape selection
				try{
					if ( this.WordApp.Selection.InlineShapes.Count > 0)
					{
						System.Collections.IEnumerator myEnum=this.WordApp.Selection.InlineShapes.GetEnumerator();
						myEnum.MoveNext();
						Word.InlineShape sp=(Word.InlineShape)myEnum.Current;
	                    if ( sp.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME )
	                    {
							sp.Activate();
							return;
						}
					}
				}catch (Exception){
				}
			}
		}

        /// <summary>
        /// Mouse hook handler for Excel. Clicks are ignored while the Excel 2000 bar is hidden or
        /// no worksheet is active. Otherwise the visible bar is chosen to fit the selection, and a
        /// selected barcode becomes current. All exceptions are swallowed.
        /// </summary>
        public void OnExcelMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if (!this.IsToolBarVisibleInExcel2000())
                    return;

                Excel.Worksheet ws = (Excel.Worksheet)this.ExcelApp.ActiveSheet;
                if ( ws == null )
                    return;

                this.SwitchToolbarSelection();
                this.OnExcelMouseDown();
            } catch (Exception) {
            }
        }
       
		/// <summary>
		/// Cell address recorded by ExcelSetLink when Link is pressed with no barcode current.
		/// OnExcelMouseDown links the next selected barcode to it.
		/// </summary>
		string m_csLinkCell="";

		/// <summary>
		/// Inserts one barcode control per selected cell, after CheckPlanAndExecuteExcelCreatePlanB
		/// has agreed to it. Every control is sized from the longest text among the scanned cells
		/// and placed at its cell's top-left corner. The cell is resized to fit, and the control is
		/// linked to the cell's absolute address and given the bar's settings with the cell text.
		/// Multi-cell runs ask before starting, show a cancellable progress dialog and stop at the
		/// first failed insertion.
		/// </summary>
		private void ExcelCreate() {

            if ( this.CheckPlanAndExecuteExcelCreatePlanB() == false )
                return;

			Excel.Range rng = null;
			Excel.Worksheet ws = (Excel.Worksheet)this.ExcelApp.ActiveSheet;

			if ( ws == null )
				return;

			
			if ( ExcelApp.Selection is Excel.Range) {
				rng=(Excel.Range)ExcelApp.Selection;
				
				// A single cell always receives a barcode, even when empty. In a multi-cell
				// selection, empty cells are skipped.
				bool bSingle=(rng.Count == 1);
                string str;

				if ( bSingle == false )
                {
                    str=Properties.Resources.ResourceManager.GetString("PromptNumberCells");
					str=string.Format(str, rng.Count);

					if ( MessageBox.Show(str, gcs_Pelmevia_BarcodeMaker, 
								MessageBoxButtons.YesNo) == DialogResult.No)
						return;
				}
				IEnumerator myEnum=rng.Cells.GetEnumerator();
				myEnum.MoveNext();
				string sMaxText="";

				try {
					
					SetUndo(UndoType.UndoCreate);
					// cnt is tested after it is incremented, so at most 501 cells are scanned for
					// the longest text.
					int Max=500;
					int cnt=0;

					while ( myEnum.Current != null)
					{
						Excel.Range cel=(Excel.Range)myEnum.Current;
						string str1=((string)cel.Text).ToString();
						if ( str1.Length > sMaxText.Length )
							sMaxText=str1;
						myEnum.MoveNext();
						cnt++;
						if ( cnt > Max)
							break;
					}

                    Microsoft.VisualStudio.OLE.Interop.POINT rcsz=this.GetCurrentBarcodeExtents(sMaxText);
					rcsz.y+=5;
					// Column width is derived from the measured width, so 105 gives 18.9. Row
					// height is the measured height plus 5.
					double pColWidth=rcsz.x*0.18;

                    myEnum=rng.GetEnumerator();
					myEnum.MoveNext();
					
					Excel.OLEObject OLEObj=null;

					// Progress dialog
					ProgressDialog dlg=new ProgressDialog();
					dlg.SetMax(rng.Count);
					if ( bSingle == false)
					{
						dlg.Show();
						System.Windows.Forms.Application.DoEvents();
					}
					// A built-in command bar control is found by its ID. If it is a button that is
					// pressed, it is executed before inserting. After the last insertion it is
					// executed again if it is up.
					Office.CommandBarControl fcmd=this.ExcelApp.CommandBars.FindControl(Type.Missing, 1605, Type.Missing, Type.Missing);
					if ( fcmd is Office.CommandBarButton ){
						Office.CommandBarButton aBtn=(Office.CommandBarButton)fcmd;
						if ( aBtn.State ==Office.MsoButtonState.msoButtonDown){
							aBtn.Execute();
						}
					}

					// The loop ends at the last cell or when the progress dialog's cancel flag is
					// set; barcodes already placed stay.
					while( myEnum.Current != null && dlg.bCancel == false )
					{
						Excel.Range cel=(Excel.Range)myEnum.Current;
						
						string sVal=((string)cel.Text).ToString();

						if ( bSingle || sVal.Length > 0)
						{	
							try
							{
								OLEObj=((Excel.OLEObjects)ws.OLEObjects(Type.Missing)).Add(gcs_WBC_CONTROL_NAME, 
                                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                                    Type.Missing, Type.Missing, cel.Left, cel.Top, rcsz.x, rcsz.y);
								
								cel.ColumnWidth=pColWidth;
								cel.RowHeight= rcsz.y;

								// The link is an absolute A1 address such as $B$3, and the same
								// text is stored in sLink.
								OLEObj.LinkedCell = cel.get_Address(true, true, 
                                    Excel.XlReferenceStyle.xlA1, false, Type.Missing);
								
								((QuadeTiaX)OLEObj.Object).Activate();


                                this.SetCurrentBarcode((QuadeTiaX)OLEObj.Object) ;
                                this.SetBarcode(sVal, null);
								
								this.CurrentBarcode.sLink=OLEObj.LinkedCell;
                                this.CurrentBarcode.bExternalCreate=true;
								this.CurrentBarcode.Activate();
								this.InvalidateDemo();
								System.Windows.Forms.Application.DoEvents();
							}
							catch (Exception){
                                // The first insertion failure hides the progress dialog, shows a
                                // message and leaves the loop. Barcodes already placed stay on the sheet.
                                dlg.Hide();
                                dlg.Dispose();
                                string str1=Properties.Resources.ResourceManager.GetString("PromptNoData");
								MessageBox.Show(str1, gcs_Pelmevia_BarcodeMaker, MessageBoxButtons.OK);
								return;
							}
							dlg.Update();
							System.Windows.Forms.Application.DoEvents();
						}
						dlg.Step();
						myEnum.MoveNext();
					}

					GC.Collect();
					GC.WaitForPendingFinalizers();

					dlg.Hide();
					dlg.Dispose();
					
					// OLEObj is the last control inserted. It is left selected when the run ends.
					if ( OLEObj != null)
					{
						OLEObj.Select(false);

						if ( fcmd is Office.CommandBarButton ){
							Office.CommandBarButton aBtn=(Office.CommandBarButton)fcmd;
							if ( aBtn.State == Office.MsoButtonState.msoButtonUp){
								aBtn.Execute();
							}
						}
					}
					return;
				} catch (Exception) {
					return;
				}
			}
		}

        /// <summary>
        /// Makes sure the workbook's VBA project has a procedure named macroname. Each component's
        /// code module is scanned line by line with ProcOfLine. If no line belongs to that
        /// procedure, a standard module with the fixed function text below is added. The control
        /// file in the add-in directory is also referenced, unless the active project already has a
        /// reference with that full path. Any failure is shown in a message box.
        /// </summary>
        private void SetVBAMacro(Excel.Workbook Workbook, string macroname)
        {
            try {
                if (Workbook == null)
                    return;
                bool bexists=false;
                System.Collections.IEnumerator myEnum=Workbook.VBProject.VBComponents.GetEnumerator();
                myEnum.MoveNext();
                while ( myEnum.Current != null )
                {
                // For each component, check the lines in its CodeModule for the macro
                    VBIDE.VBComponent comp= (VBIDE.VBComponent)myEnum.Current;
                    for (int i = 1; i < comp.CodeModule.CountOfLines;)
                    {
                        VBIDE.vbext_ProcKind procKind;
                        string sline = comp.CodeModule.get_ProcOfLine(i, out procKind);
                        if (sline == macroname)
                        {
                            bexists = true;
                            break;
                        }
                        ++i;
                    }
                    myEnum.MoveNext();
                }
                if (bexists == false)
                {
                    VBIDE.VBComponent vbcmp=Workbook.VBProject.VBComponents.Add(VBIDE.vbext_ComponentType.vbext_ct_StdModule);
                    // The added VBA function creates a QuadeTiaX and sets its value, symbology and
                    // check-digit options. It returns GetTransString, and shows a message box when
                    // any of these steps raises an error.
                    string sString = "Public Function PelmeviaBCString(Value As Variant, Symbology As Integer, Check_Digit As Boolean, Show_Check_Digit As Boolean) As String \r\n" +
                        "On Error GoTo ErrH: \r\n" +
                        "Dim bc As QuadeTiaX \r\n" +
                        "Set bc = New QuadeTiaX \r\n" +
                        "bc.Activate \r\n" +
                        "bc.Value = CStr(Value) \r\n" +
                        "bc.Symbology = Symbology \r\n" +
                        "If Check_Digit Then \r\n" +
                        "    bc.CheckSum = 1 \r\n" +
                        "Else \r\n" +
                        "    bc.CheckSum = 0 \r\n" +
                        "End If \r\n" +
                        "bc.ShwChkDigit = Show_Check_Digit \r\n" +
                        "PelmeviaBCString = bc.GetTransString \r\n" +
                        "Set bc = Nothing \r\n" +
                        "Exit Function \r\n" +
                        "ErrH: \r\n" +
                        "MsgBox \"Error Unable to evaluate Excel Function. \" & Err.Number & \": \" & Err.Description \r\n" +
                        "End Function \r\n";

                    vbcmp.CodeModule.AddFromString(sString);

                    bool bFound = false;
                    // The path is built by concatenation, so BaseDirectory must end with a
                    // directory separator.
                    string path = this.ADXAppDomain.BaseDirectory + gcs_WBC_CONTROL_OCX_TARGET_NAME;
                    myEnum = vbcmp.VBE.ActiveVBProject.References.GetEnumerator();
                    myEnum.MoveNext();
                    while (myEnum.Current != null)
                    {
                        VBIDE.Reference aReference = (VBIDE.Reference)myEnum.Current;

                        if (aReference.FullPath == path)
                        {
                            bFound = true;
                            break;
                        }
                        myEnum.MoveNext();
                    }

                    if (bFound == false)
                    {
                        vbcmp.VBE.ActiveVBProject.References.AddFromFile(path);
                    }
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("Error in SetVBAMacro() \n\n" +
                    exc.Message );
            }
        }

        private void RemoveUndoMacros(Excel.Workbook Workbook)
        {
            // First pass removes the first CacheQuadeTiaObject procedure found in each component.
            // The second pass removes every QuadeTiaUndoMacro procedure.
            System.Collections.IEnumerator myEnum=Workbook.VBProject.VBComponents.GetEnumerator();
            myEnum.MoveNext();
            while ( myEnum.Current != null )
            {
                // For each component, check the lines in its CodeModule for the macro
                VBIDE.VBComponent comp= (VBIDE.VBComponent)myEnum.Current;
                for (int i = 1; i < comp.CodeModule.CountOfLines; )
                {
                    VBIDE.vbext_ProcKind procKind;
                    string sline = comp.CodeModule.get_ProcOfLine(i, out procKind);
                    if (sline == "CacheQuadeTiaObject")
                    {
                        int count = comp.CodeModule.get_ProcCountLines(sline, procKind);
                        comp.CodeModule.DeleteLines(i, count);
                        break;
                    }
                    ++i; 
                }
                myEnum.MoveNext();
            }
            // Reset lets the second pass walk the same components again from the start.
            myEnum.Reset();
            myEnum.MoveNext();
            while ( myEnum.Current != null )
            {
                // For each component, check the lines in its CodeModule for the macro
                VBIDE.VBComponent comp= (VBIDE.VBComponent)myEnum.Current;
                for (int i = 1; i < comp.CodeModule.CountOfLines; )
                {

                    VBIDE.vbext_ProcKind procKind;
                    string sline = comp.CodeModule.get_ProcOfLine(i, out procKind);
                    if (sline == "QuadeTiaUndoMacro")
                    {
                        int count = comp.CodeModule.get_ProcCountLines(sline, procKind);
                        comp.CodeModule.DeleteLines(i, count);
                    }
                    ++i;
                }
                myEnum.MoveNext();
            }
            myEnum.Reset();
        }

        private void SetExcelUndo(UndoType type)
        {
		}

		/// <summary>
		/// Activates the selected Excel OLE object when it is a barcode and some barcode is
		/// current; otherwise nothing happens.
		/// </summary>
		private void ExcelEditSelection() {
        
			if ( this.CurrentBarcode != null) {
				try {
					if ( this.ExcelApp.Selection is Excel.OLEObject) 
                    {
						Excel.OLEObject obj=(Excel.OLEObject)this.ExcelApp.Selection;
                        if ( obj.ProgId == gcs_WBC_CONTROL_NAME )
                        {
							obj.Activate();
						}
					}
				} catch ( Exception) {
               }
			}
		}

		/// <summary>
		/// Calls DoVerb through IOleObject on CurrentBarcode with no parent window; errors are
		/// ignored.
		/// </summary>
		private void AccessEditSelection() {		
			if(CurrentBarcode != null) {
                try
                {
                    Microsoft.VisualStudio.OLE.Interop.IOleObject oleObj = 
                                        (Microsoft.VisualStudio.OLE.Interop.IOleObject) CurrentBarcode;
				    oleObj.DoVerb(0, null, null, 0, IntPtr.Zero, null);
                }
                catch (Exception){
                }
			}
		}

		private void OnWorkbookOpen(object sender, object hostObj) {

			m_bInitUndo=true;	
		}

        /// <summary>
        /// Updates CurrentBarcode from Excel's selection. A selected barcode is first offered to a
        /// pending format paint. If no paint is pending and it is not the current barcode, it
        /// becomes current, the toolbar is read from it, and a pending link from ExcelSetLink is
        /// applied. Selecting anything else clears CurrentBarcode. Edit is enabled only while a
        /// barcode is current.
        /// </summary>
        private void OnExcelMouseDown()
        {
            if ( this.ExcelApp.Selection is Excel.OLEObject)
            {
                Excel.OLEObject obj=(Excel.OLEObject)this.ExcelApp.Selection;
                if ( obj.ProgId == gcs_WBC_CONTROL_NAME )
                {
                    QuadeTiaX bc=(QuadeTiaX)obj.Object;

                    if ( this.FormatPaint(bc) == false )
                    {
                        if ( this.CurrentBarcode != bc ){
                            bc.Activate();
                            this.SetCurrentBarcode(bc);

                            this.SetToolBar();

                            if ( this.adxCommandBarButtonLink.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                            {
                                this.adxCommandBarButtonLink.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                                obj.LinkedCell = this.m_csLinkCell;
                                this.CurrentBarcode.sLink = this.m_csLinkCell;
                            }                   
                        }
                        else
                            Marshal.ReleaseComObject(bc);
                    }
                }
                else
                    this.SetCurrentBarcode(null);
                this.adxCommandBarButtonEdit.Enabled = !(this.CurrentBarcode == null);
            }
            else
                this.SetCurrentBarcode(null);
        }

		/// <summary>
		/// Puts the Access Toolbox's barcode control on the ActiveX bar and runs it. Nothing is
		/// done if the bar already has a button with the looked-up ID. Otherwise the Toolbox popups
		/// are searched for the control whose Parameter matches the fixed string. That control is
		/// copied to the bar and given the Create button's face, the Create button is hidden, and
		/// the copy is executed. Only the first bar named Toolbox is searched, and errors are
		/// ignored.
		/// </summary>
		private void AccessSwitchBarcodeCreate() {

            try {
                Office.CommandBar cmdBar=(Office.CommandBar)adxWBCCommandBar.CommandBarObj;
                object missing=System.Reflection.Missing.Value;
        		Office.CommandBarControl aCmd=cmdBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, 642, missing, missing, missing);
                if ( aCmd != null ) {
                    return;
                }

                bool bFound = false;
                foreach (Office.CommandBar toolbar in  this.AccessApp.CommandBars) {
                    if (toolbar.Name == "Toolbox") {
                        foreach (Office.CommandBarControl control in toolbar.Controls) {
                            if (control is Office.CommandBarPopup) {
                                // Check whether the control is container control of subcontrols
                                Office.CommandBarPopup popup = (Office.CommandBarPopup)control;
                                foreach (Office.CommandBarControl subControl in popup.Controls) {
                                    if (subControl.Parameter == "{C6468E88-B328-4AA1-B1BD-351439BADCC6}") {
                                        // Copy ADXCommandBarButton instance to cmdBar
                                        Office.CommandBarButton wbctrlToolbar =  (Office.CommandBarButton)subControl.Copy(cmdBar, missing);
                                        Office.CommandBarButton wbctrlAddinToolbar = (Office.CommandBarButton)this.adxCommandBarButtonCreate.ControlObj;

                                        wbctrlAddinToolbar.CopyFace();

                                        wbctrlToolbar.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIcon;
                                        wbctrlToolbar.PasteFace();
                                        adxCommandBarButtonCreate.Visible = false;
                                        bFound = true;
                                        wbctrlToolbar.Execute();
                                    }
                                }
                            }
                            if (bFound)
                                break;
                        }
                        break;
                    }
                }
            }
            catch (Exception) {
            }
        }
        

		/// <summary>
		/// When Access opens a database, the add-in database's caching procedure runs, provided
		/// CurrentDb returns one.
		/// </summary>
		private void OpenDatabase(object sender, EventArgs e) {
			object db=this.AccessApp.CurrentDb();
			if ( db == null )
				return;
			
			this.CacheQuadeTiaObject();	
		}

        /// <summary>
        /// Inclusive hit test against the ActiveX bar's rectangle and, failing that, the symbology
        /// list's rectangle. A bar at Left 100 with Width 300 covers x from 100 to 400.
        /// </summary>
        bool PointOnBar(Microsoft.VisualStudio.OLE.Interop.POINT pt)
        {
            bool bOnBar=false;
            Microsoft.VisualStudio.OLE.Interop.RECT rct=new Microsoft.VisualStudio.OLE.Interop.RECT();
            rct.top = adxWBCCommandBar.Top;
            rct.left = adxWBCCommandBar.Left;
            rct.bottom = adxWBCCommandBar.Height + rct.top;
            rct.right = adxWBCCommandBar.Width + rct.left;
            if (pt.x >= rct.left && pt.x <= rct.right && pt.y >= rct.top && pt.y <= rct.bottom)
            {
                bOnBar = true;
            }
            else
            {
                rct.top = this.adxCommandBarDropDownListSym.Top;
                rct.left = this.adxCommandBarDropDownListSym.Left;
                rct.bottom = this.adxCommandBarDropDownListSym.Height + rct.top;
                rct.right = this.adxCommandBarDropDownListSym.Width + rct.left;
                if (pt.x >= rct.left && pt.x <= rct.right && pt.y >= rct.top && pt.y <= rct.bottom)
                {
                    bOnBar = true;
                }
            }
            return bOnBar;
        }

        /// <summary>
        /// Reentrancy flag for OnAccessMouseClick, cleared on every exit path.
        /// </summary>
        bool bLock_OnAccessMouseClick = false;

        /// <summary>
        /// Every hooked mouse event in Word re-evaluates the selection through
        /// OnWordSelectionChange.
        /// </summary>
        private void OnWordMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnWordSelectionChange(sender, null);
        }

        /// <summary>
        /// Clicks are ignored while the current barcode is UI-active, so editing a barcode does not
        /// switch to another one. Otherwise the focused control's barcode receives a pending paint,
        /// or else becomes current. A click that finds no barcode leaves CurrentBarcode as it is.
        /// </summary>
        private void OnAccessMouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            try {
                if ( this.bLock_OnAccessMouseClick )
                    return;

                this.bLock_OnAccessMouseClick = true;

                if ( this.CurrentBarcode != null && this.CurrentBarcode.UIActive())
                {
                    this.bLock_OnAccessMouseClick = false;
                    return;
                }


                if ( AccessApp != null ) {
                    QuadeTiaX bc=this.AccessFindCurrentBarcode();
                    if ( bc != null)
                    {
                        if ( !this.FormatPaint(bc))
                            if ( bc != this.CurrentBarcode )
                            {
                                this.SetCurrentBarcode(bc);
                                this.SetToolBar();
                            }
                    }
                }
                this.bLock_OnAccessMouseClick = false;
            } catch (Exception) {
                this.bLock_OnAccessMouseClick = false;
            }
        }


        private void AccessCreate()
        {
            this.AccessSwitchBarcodeCreate();
        }

		/// <summary>
		/// Writes the wizard entries for each version path. The first failure is shown, skips the
		/// remaining paths and makes the result false.
		/// </summary>
		private bool CreateAccessWizardsKeys(string sAddinDatabase) {
            bool success=false;
			try {
                AddKeysToReg(gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA, sAddinDatabase);
                AddKeysToReg(gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_10, sAddinDatabase);
				AddKeysToReg(gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_11, sAddinDatabase);
				AddKeysToReg(gcs_HKLM_ACCWIZ_WBCX_CONTROL_QUADETIA_12, sAddinDatabase);
                success=true;
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("An error occurred in CreateAccessWizardsKeys() \n\n" + exc.Message );
			}
            return success;
		}

		/// <summary>
		/// Copies BFAddin.mda from the add-in directory into the folder given by
		/// WizHook.OfficeAddInDir when it is not already there. Then the wizard keys are written to
		/// point at that path. As in CacheQuadeTiaObject, the WizHook key is assigned before
		/// OfficeAddInDir is read. The result is true when the target was absent, whether or not a
		/// source file existed, and false when it was present or the copy threw.
		/// </summary>
		private bool CreateAddinDatabase() {
            bool bCopied = false;
			try {
				this.AccessApp.WizHook.Key=51488399; 
		        string sWizSetupAddinsFolder=this.AccessApp.WizHook.OfficeAddInDir();   
                string sAddinDatabase=sWizSetupAddinsFolder+"BFAddin.mda";
                try
                {
                    if ( System.IO.File.Exists(sAddinDatabase) == false )
                    {
                        string src=System.IO.Path.Combine(this.ADXAppDomain.BaseDirectory, "BFAddin.mda");
                        if ( System.IO.File.Exists(src) )
                            System.IO.File.Copy(src, sAddinDatabase);
                        bCopied = true;
                    }
                    else
                        bCopied = false;
                }
                catch (Exception)
                {
                    bCopied = false;
                }
				this.CreateAccessWizardsKeys(sAddinDatabase);
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Error in CreateAddinDatabase() " +  exc.Message );
			}
            return bCopied;        
		}

		/// <summary>
		/// Installs the VBA function in the active workbook only when Excel reports version "9.0",
		/// and returns true whenever that was attempted. SetVBAMacro shows its own errors, so true
		/// does not mean the module was added.
		/// </summary>
		private bool CreateExcel2000XLA()
        {
            bool success = false;
			try {
                if (this.ExcelApp != null && this.ExcelApp.Version == "9.0")
                {
                    this.SetVBAMacro(this.ExcelApp.ActiveWorkbook, "PelmeviaBCString");
                    success = true;
                }
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Error in CreateExcel2000XLA() " + exc.Message );
			}
            return success;
        }

        /// <summary>
        /// Sets the add-in's Access LoadBehavior under HKEY_LOCAL_MACHINE to loadOnStartupConnected
        /// when it holds another value. A missing key does nothing. A missing value makes the int
        /// cast of null throw, and the catch ignores that, as it does a failure to open the key for
        /// writing.
        /// </summary>
        private void SetDefaultMSAccessBehavior()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Office\\Access\\Addins\\GardaLix.AddinModule", true);
                
                if (key != null)
                {
                    // The value is written only when it differs.
                    if ((int)AddinLoadBehaviors.loadOnStartupConnected != ((int)key.GetValue("LoadBehavior")))
                    {
                        key.SetValue("LoadBehavior", (int)AddinLoadBehaviors.loadOnStartupConnected);
                    }
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
        }


		/// <summary>
		/// Registry.SetValue takes a full path that starts with the hive name and creates the key
		/// if needed. Library is set to the add-in database path, and Function to a fixed procedure
		/// name.
		/// </summary>
		private void AddKeysToReg(string sSubKey, string sAddinDatabase ) {
			Registry.SetValue(sSubKey, "Default", "");
			Registry.SetValue(sSubKey, "Can Edit", 1);
			Registry.SetValue(sSubKey, "Description", "QuadeTia Wizard");
			Registry.SetValue(sSubKey, "Function", "CreateBarcode");
			Registry.SetValue(sSubKey, "Library", sAddinDatabase);
		}

        /// <summary>
        /// Adds the add-in database as a reference of the current Access project, then runs its
        /// CacheQuadeTiaObject procedure. This module is passed as the first argument, with Missing
        /// for the remaining optional ones. A COMException from adding the reference is ignored so
        /// that Run still happens, and a failure of Run is ignored as well.
        /// </summary>
        private void CacheQuadeTiaObject()
        {
            object missing = Type.Missing;
	        object thisobj = this;
	        this.AccessApp.WizHook.Key=51488399;
	        string sWizSetupAddinsFolder=this.AccessApp.WizHook.OfficeAddInDir();   
	        string sAddinDatabase=sWizSetupAddinsFolder+"BFAddin.mda";
            try
            {
                try {
                    this.AccessApp.References.AddFromFile(sAddinDatabase);
                } catch (System.Runtime.InteropServices.COMException ) {
                }
                this.AccessApp.Run("BFAddin.CacheQuadeTiaObject",   ref thisobj,  ref missing,  ref missing,  ref missing, 
                        ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  
                        ref missing,  ref missing, ref missing,  ref missing, ref missing,  ref missing,  
                        ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  
                        ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  ref missing,  ref missing);
	        } 
            catch (Exception){
	        }
        }


        /// <summary>
        /// Makes the focused Access control's barcode current. A barcode not yet marked as
        /// externally created gets the ActiveX bar's settings, the mark, activation and the
        /// InvalidateDemo check. A barcode already marked only refreshes the toolbar. In both cases
        /// BCFI_ACCESS is ORed into dwReserved. When no barcode is found, the null dereference is
        /// swallowed by the catch.
        /// </summary>
        public void AccessCreateCallback(string sCtrl)
        {
            try
            {
                QuadeTiaX bc=this.AccessFindCurrentBarcode();
                this.SetCurrentBarcode(bc);
                if ( this.CurrentBarcode.bExternalCreate == false)
                {
                    this.SetBarcode();
                    this.CurrentBarcode.bExternalCreate = true;
                    this.CurrentBarcode.Activate();
                    this.InvalidateDemo();
                }
                else
                    this.SetToolBar();

                this.CurrentBarcode.dwReserved = (this.CurrentBarcode.dwReserved | BCFI_ACCESS);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Finds the active sheet's shape whose OLE object wraps CurrentBarcode and sets its
        /// LinkedCell and sLink to csLink; an empty string removes the link. Returns true once that
        /// shape is found, even if setting the link threw a COMException, and false when the sheet
        /// has no such shape.
        /// </summary>
        private bool ExcelSetLink(string csLink)
        {
            Excel.Worksheet ws = (Excel.Worksheet)this.ExcelApp.ActiveSheet;
            if ( ws == null )
                return false;
            Excel.Shapes shs=ws.Shapes;
            System.Collections.IEnumerator aEnum = shs.GetEnumerator();
            aEnum.MoveNext();
            bool bSet = false;
            while (aEnum.Current != null && !bSet)
            {
                if ( aEnum.Current is Excel.Shape )
                {
                    Excel.Shape shp=(Excel.Shape)aEnum.Current;
                    if ( shp.OLEFormat.Object != null && shp.OLEFormat.Object is Excel.OLEObject)
				    {
					    Excel.OLEObject aObj=(Excel.OLEObject)shp.OLEFormat.Object;
					    if ( aObj.ProgId == gcs_WBC_CONTROL_NAME )
					    {
						    QuadeTiaX aBC=(QuadeTiaX)aObj.Object;
						    // Wrappers are compared by reference to decide which shape holds the
						    // current barcode.
						    if ( aBC == this.CurrentBarcode)
						    {
                                try
                                {
						            string sLink=aObj.LinkedCell;
                                    int nlen=sLink.Length;
						            aObj.LinkedCell = csLink;
                                    this.CurrentBarcode.sLink=csLink;
                                }
                                catch (System.Runtime.InteropServices.COMException)
                                {
                                }
                                bSet=true;
						    }
					    }
				    }
                }
                aEnum.MoveNext();
            }
            return bSet;
        }

        /// <summary>
        /// In Excel the link is handled by ExcelSetLink. In Word the ListBookmarks dialog supplies
        /// the name stored in sLink, which MailMergeBeforeRecordMerge later looks up as a data
        /// field. In Access nothing happens.
        /// </summary>
        private void adxCommandBarButtonLink_Click(object sender)
        {
            try {
                if (this.ExcelApp != null)
                    this.ExcelSetLink();
                else if ( this.WordApp != null ) {
                    ListBookmarks dlg=new ListBookmarks();
                    dlg.docCurrent=WordApp.ActiveDocument;
                    dlg.ShowDialog();
                    this.CurrentBarcode.sLink=dlg.sLink;
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Linking takes two steps. With a linked barcode current, the user is asked whether to
        /// break the link, and Yes clears it and shows the unlinked image. Otherwise the Link
        /// button toggles. With no barcode current, the active cell's absolute address is recorded
        /// and the user is told to pick a barcode, which OnExcelMouseDown then links. With a
        /// barcode current, the button is released and the user is asked to choose a cell first.
        /// </summary>
        private void ExcelSetLink()
        {
            try {
                if (this.CurrentBarcode != null && this.CurrentBarcode.sLink.Length > 0)
                {
                    string str="Do you want to break the link to " + this.CurrentBarcode.sLink;
                    if (System.Windows.Forms.MessageBox.Show(str, gcs_Pelmevia_BarcodeMaker, 
                        System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (this.ExcelSetLink(""))
                        {
                            this.CurrentBarcode.sLink = "";
                        }
                        this.adxCommandBarButtonLink.Image=13;
                    }
                }
                else
                {
                    if ( this.adxCommandBarButtonLink.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
                        this.adxCommandBarButtonLink.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                    else
                        this.adxCommandBarButtonLink.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;

                    if ( this.ExcelApp != null )
                    {
                        if ( this.CurrentBarcode == null)
                        {
                            this.m_csLinkCell = this.ExcelApp.ActiveCell.get_Address(true, true, Excel.XlReferenceStyle.xlA1, 
                                                                                                                false, Type.Missing);
							string str=String.Format("Select a barcode to link to {0}", this.m_csLinkCell);
                            System.Windows.Forms.MessageBox.Show(str, gcs_Pelmevia_BarcodeMaker, 
                                                                                    System.Windows.Forms.MessageBoxButtons.OK);
                        }
                        else 
                        {
                            this.adxCommandBarButtonLink.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                            System.Windows.Forms.MessageBox.Show("Please select a cell first then pick a Barcode to link with",
                                gcs_Pelmevia_BarcodeMaker, System.Windows.Forms.MessageBoxButtons.OK);
                        }
                    }
                }
            } catch (Exception) {
            }
        }

        private void DisableIfNoDoc()
        {
            this.DisableIfNoDoc(false);
        }
        /// <summary>
        /// Word only. With bForce set, or no active document, the barcode buttons are disabled;
        /// otherwise EnableDisableToolbar recomputes them. The symbology, size and width controls
        /// are left as they are.
        /// </summary>
        private void DisableIfNoDoc(bool bForce)
        {
            if ( this.WordApp != null ) {
                if ( bForce || this.WordApp.ActiveDocument == null){
                    this.adxCommandBarButtonCaption.Enabled = false;
                    this.adxCommandBarButtonCD.Enabled = false;
                    this.adxCommandBarButtonSHCD.Enabled = false;
                    this.adxCommandBarButtonEdit.Enabled = false; 		
                    this.adxCommandBarButtonCreate.Enabled = false; 		
                    this.adxCommandBarButtonPaint.Enabled = false; 		
                }
                else
                    this.EnableDisableToolbar();
            }
        }

        private  void HackToAssureComboBoxEvents()
        {
        }

        /// <summary>
        /// A new or opened document starts with no current barcode, and the toolbar is recomputed
        /// for it.
        /// </summary>
        private void OnNewDocument(object sender, object hostObj)
        {
            this.HackToAssureComboBoxEvents();
            this.SetCurrentBarcode(null);
            DisableIfNoDoc();
        }

        /// <summary>
        /// Documents.Count is still 1 while the last document closes, so the bar is forced disabled
        /// rather than recomputed for a document that is going away.
        /// </summary>
        private void OnDocumentBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            this.SetCurrentBarcode(null);
            if ( this.WordApp.Documents.Count == 1 )
                DisableIfNoDoc(true);
        }

        private void OnDocumentOpen(object sender, object hostObj)
        {
            this.HackToAssureComboBoxEvents();
            this.SetCurrentBarcode(null);
            this.DisableIfNoDoc();
        }


        private void adxWordEvents_Startup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Before each merged record, every barcode in the document with a non-empty sLink, inline
        /// or floating, takes its value from the data field of that name. It is then resized to the
        /// new text's extent plus 15. The extent is measured on dispQueryBarcode with the toolbar's
        /// settings, not the shape's own. A shape that throws is skipped and the loop moves on.
        /// </summary>
        private void MailMergeBeforeRecordMerge(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
            Word.Document doc=(Word.Document)e.HostObject;

            IEnumerator aEnum=doc.InlineShapes.GetEnumerator();
            aEnum.MoveNext();
            while ( aEnum.Current != null )
            {
                try {
                    Word.InlineShape shp=(Word.InlineShape)aEnum.Current;
                    if ( shp.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME ){
                        QuadeTiaX wbc=(QuadeTiaX)shp.OLEFormat.Object;
                        if (wbc.sLink.Length > 0 ){
                            object fieldName=wbc.sLink;
                            Word.MailMergeDataField dataField = doc.MailMerge.DataSource.DataFields.Item(ref fieldName);
                            wbc.Value = dataField.Value;
                            Microsoft.VisualStudio.OLE.Interop.POINT rcsz=this.GetCurrentBarcodeExtents(wbc.Value);
                            rcsz.x+=15; rcsz.y+=15;
                            shp.Height = rcsz.y;
                            shp.Width = rcsz.x;
                        }
                    }
                    aEnum.MoveNext();
                }
                catch (Exception)
                {
                    aEnum.MoveNext();
                }
            }

            aEnum=doc.Shapes.GetEnumerator();
            aEnum.MoveNext();
            while ( aEnum.Current != null )
            {
                try {
                    Word.Shape shp=(Word.Shape)aEnum.Current;
                    if ( shp.OLEFormat.ProgID == gcs_WBC_CONTROL_NAME ){
                        QuadeTiaX wbc=(QuadeTiaX)shp.OLEFormat.Object;
                        if (wbc.sLink.Length > 0 ){
                            object fieldName=wbc.sLink;
                            Word.MailMergeDataField dataField = doc.MailMerge.DataSource.DataFields.Item(ref fieldName);
                            wbc.Value = dataField.Value;
                            Microsoft.VisualStudio.OLE.Interop.POINT rcsz=this.GetCurrentBarcodeExtents(wbc.Value);
                            rcsz.x+=15; rcsz.y+=15;
                            shp.Height = rcsz.y;
                            shp.Width = rcsz.x;
                        }
                    }
                    aEnum.MoveNext();
                }
                catch (Exception)
                {
                    aEnum.MoveNext();
                }
            }
        }

        private void MailMergeBeforeMerge(object sender, AddinExpress.MSO.ADXWordMailBeforeMergeEventArgs e)
        {
        }

        private void adxWordEvents_MailMergeWizardSendToCustom(
            object sender, 
            object document)
        {
        }

        void OnWorkbookBeforePrint(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
        }

        private void OnWindowActivate(object sender, object hostObj, object window)
        {
        }

        /// <summary>
        /// A double click inside the current barcode activates it and returns false; any other
        /// double click returns true. The hook's point is passed to PointInBarcode as unsigned
        /// values.
        /// </summary>
        public bool OnLButtonDblClick(Pelmevia.Hooks.MouseActivityHook.POINT pt)
        {
            bool bProcess=true;
            try {
                if ( this.CurrentBarcode != null &&  this.CurrentBarcode.PointInBarcode((uint)pt.x, (uint)pt.y) )
                {
                    this.ActivateCurrentBarcode();
                    bProcess=false;
                }
            } catch (Exception){
            }
            return bProcess;
        }

        void OnWorkbookBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
        {
        }

        /// <summary>
        /// Width combo handler that follows OnToolbarChanged. The button cast throws for the combo
        /// and is ignored, then the bar is applied to CurrentBarcode as an attribute change.
        /// </summary>
        private void OnDensityChanged(object sender)
        {
            try {
				AddinExpress.MSO.ADXCommandBarButton adxButton= (AddinExpress.MSO.ADXCommandBarButton)sender;
				if ( adxButton.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown)
					adxButton.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
				else
					adxButton.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
			} catch  {
			}
			if ( this.CurrentBarcode != null) {
				SetBarcode();
				SetUndo(UndoType.UndoAttrib);
			}else {
				SetToolBar();
            }
        }
        
        /// <summary>
        /// Popup choice that shows the ActiveX bar and hides the fonts bar; the next handler does
        /// the reverse.
        /// </summary>
        private void adxCommandBarButtonUseActiveXTechnology_Click(object sender) {
            try
            {
                this.adxWBCCommandBar.Visible=true;
                this.adxCommandBarFontware.Visible=false;
            }
            catch (Exception)
            {
            }
        }

        private void adxCommandBarButtonUseFontTextTechnology_Click(object sender) {
            try
            {
                this.adxWBCCommandBar.Visible=false;
                this.adxCommandBarFontware.Visible=true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes the first Excel click show the fonts bar; SwitchToolbarSelection clears it after
        /// that click.
        /// </summary>
        bool m_bFirstTimeSwitch=true;
        /// <summary>
        /// Static buffer for the ActiveX format painter, shared by every caller. It holds back,
        /// fore and caption colours and the caption size. CopyFrom fills it from one barcode and
        /// ApplyTo writes it to another. _dispBc remembers dispQueryBarcode so neither direction
        /// uses it, and bCanApply stays false until a copy succeeds.
        /// </summary>
        public class BarcodePaintFormat
        {
            private static uint BackColor;
            private static uint ForeColor;
            private static uint CaptionColor;
            private static short CaptionPointSize;    
            private static bool bCanApply=false;
            private static QuadeTiaX _dispBc;

            public static void  CopyFrom(QuadeTiaX bc, QuadeTiaX dispb)
            {
                try {
                    BarcodePaintFormat._dispBc=dispb;
                    // Copying from null, from dispb itself, or with dispb null marks the buffer as
                    // unusable instead of keeping older colours.
                    if ( bc != null && bc != BarcodePaintFormat._dispBc && BarcodePaintFormat._dispBc != null ){
                        BarcodePaintFormat.BackColor = bc.BackColor;
                        BarcodePaintFormat.ForeColor = bc.ForeColor;
                        BarcodePaintFormat.CaptionPointSize = bc.CaptionPtSize;
                        BarcodePaintFormat.CaptionColor = bc.CaptionColor;
                        BarcodePaintFormat.bCanApply = true;
                    }
                    else 
                        BarcodePaintFormat.bCanApply = false;
                } catch (Exception) {
                    BarcodePaintFormat.bCanApply = false;
                }
            }

            public static void ApplyTo(QuadeTiaX bc)
            {
                try {
                    if ( BarcodePaintFormat.bCanApply && bc != null && bc != BarcodePaintFormat._dispBc ){
                        bc.BackColor = BarcodePaintFormat.BackColor;
                        bc.ForeColor = BarcodePaintFormat.ForeColor;
                        bc.CaptionPtSize = BarcodePaintFormat.CaptionPointSize;
                        bc.CaptionColor = BarcodePaintFormat.CaptionColor;	
                    }                    
                } catch (Exception) {
                }
            }
        }

		/// <summary>
		/// Returns Excel's selection when it is a range on the active sheet, and null for anything
		/// else, such as a selected control. Errors are shown and also give null.
		/// </summary>
		private Excel.Range GetCurrentSelectionRange()
		{
			Excel.Range rng = null;
			try {
				Excel.Worksheet ws = (Excel.Worksheet)this.ExcelApp.ActiveSheet;
				if ( ws == null )
					return rng;

				if ( ExcelApp.Selection is Excel.Range) 
					rng=(Excel.Range)ExcelApp.Selection;
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Exception in GetCurrentSelectionRange\n\n" + exc.Message );
			}
			return rng;
		}

		/// <summary>
		/// Reverts font barcodes in the selection. Each cell whose formula
		/// FormulaStrings.UndoFormula recognises gets back the text it extracts, with font styles
		/// cleared and the system default font restored. At most 10001 cells are visited.
		/// </summary>
		private void UndoBarcodeSelectionRange()
		{
			try {
				Excel.Range rng = this.GetCurrentSelectionRange();
				if ( rng != null){
                    IEnumerator myEnum=rng.Cells.GetEnumerator();
                    myEnum.MoveNext();
					int cnt=0;
					int Max=10000;
                    while ( myEnum.Current != null )
                    {
                        Excel.Range cell=(Excel.Range)myEnum.Current;
						if ( cell.Formula != null){
                            string f = (string)cell.Formula;
                            string text=String.Empty;
                            if ( FormulaStrings.UndoFormula(f, ref text) ) {
                                cell.Value = text;
                                cell.Font.Underline=false;
                                cell.Font.Bold=false;
                                cell.Font.Italic=false;
                                cell.Font.Shadow=false;
                                cell.Font.Strikethrough=false;
                                cell.Font.Subscript=false;

                                cell.Font.Name=System.Drawing.SystemFonts.DefaultFont.Name;
                                cell.Font.Size=System.Drawing.SystemFonts.DefaultFont.Size;
                            }
                        }
                        myEnum.MoveNext();
						cnt++;
						if ( cnt > Max)
							break;
					}				
				}
                return;
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Exception in UndoBarcodeSelectionRange\n\n" + exc.Message );
			}
			return;
		}

		/// <summary>
		/// Turns each non-empty cell of the selection into a font barcode. One temporary QuadeTiaX
		/// per cell, set up from the fonts bar, produces the translated string and the font face.
		/// With bFormula set, FormulaStrings.ApplyFormula rewrites the cell's formula; otherwise
		/// the string replaces the value. With bSetBCFont set, cells that received a string get the
		/// barcode face and size; without it, the default font is restored. A missing automation
		/// add-in stops the run before any cell is touched.
		/// </summary>
		private void ExcelCreateBarcodeFontFormula(bool bFormula, bool bSetBCFont)
		{
			try {
                // Point sizes in the order of the fonts bar's size list, indexed by ListIndex
                // minus 1; ListIndex 14 gives 36.
                int[] nTranslPtSize = {8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72}; 
				Excel.Range rng = this.GetCurrentSelectionRange();
				if ( rng != null){
                    try
                    {
					    rng.Columns.AutoFit();
					    rng.Rows.AutoFit();

                        // Excel versions other than 9.0 must have the GardaLix.ExcelUDF add-in
                        // installed; Excel 2000 gets the VBA function through CreateExcel2000XLA
                        // instead.
                        if ( this.ExcelApp != null && this.ExcelApp.Version != "9.0")
                        {
                            // Check addins - indicates that the Add-in Automation Files (Excel) failed to register!!!
                            Excel.AddIns aIns=this.ExcelApp.AddIns;
                            System.Collections.IEnumerator aEnum=aIns.GetEnumerator();
                            aEnum.MoveNext();
                            bool bDllFunctionsRegistered = false; 
                            while ( aEnum.Current != null )
                            {
                                Excel.AddIn addin=(Excel.AddIn)aEnum.Current;
                                if ( "GardaLix.ExcelUDF" == addin.Title && addin.Installed )
                                {
                                    bDllFunctionsRegistered = true;
                                    break;
                                }
                                aEnum.MoveNext();
                            }

                            if ( bDllFunctionsRegistered == false)
                            {
                                MessageBox.Show("Pelmevia BarcodeMaker detected a required component is not properly registered with Microsoft Excel. \n\nClose Microsoft Excel, then start BarcodeMaker  standalone application (Start->All Programs->Pelmevia Technologies->BarcodeMaker), select Help->Settings, then click “Reset Office Toolbars”. When complete restart Microsoft Excel.\n\nDetails:\nThe” Pelmevia BarcodeMaker fonts” toolbar requires the Excel automation add-in GardaLix.ExcelUDF to be registered to be able to use PelmeviaBCString barcode string translation function.", 
                                    "Pelmevia BarcodeMaker", System.Windows.Forms.MessageBoxButtons.OK, 
                                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
                                return;
                            }
                        }
                        else if ( this.ExcelApp != null && this.ExcelApp.Version == "9.0")
                        {
                            this.CreateExcel2000XLA();
                        }
					} 
                    catch (Exception )
                    {
                        string str=Properties.Resources.ResourceManager.GetString("PromptNoData");
                        System.Windows.Forms.MessageBox.Show(str, gcs_Pelmevia_BarcodeMaker, 
                            System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }

                    System.Collections.IEnumerator myEnum=rng.Cells.GetEnumerator();
                    myEnum.MoveNext();

                    int cnt=0;
					int Max=10000;
					
					while ( myEnum.Current != null )
					{
						Excel.Range cell=(Excel.Range)myEnum.Current;
						string str1=((string)cell.Text).ToString();
                        // Empty cells are skipped before cnt is incremented, so they do not count
                        // toward Max.
                        if ( str1.Equals(string.Empty) )
                        {
                            myEnum.MoveNext();
                            continue;
                        }

						QuadeTiaX bc=null;

                        int nSym=1;
                        bool bHasCheck=false;
                        bool bShwCheck=false;
                        string sReturnVal=string.Empty;
                        string sFontFaceName=System.Drawing.SystemFonts.DefaultFont.Name;
                        int nSize=36;
                        bool bRE=false;
						try {
                            bc=new QuadeTiaX();
                            bc.Activate();
                            try
                            {
                                bc.Value=str1;
                                // A cell that already holds one of these formulas is encoded from
                                // the value stored in its formula, not from its displayed text.
                                // Changing settings therefore re-renders the original data.
                                if( cell.Formula != null)
                                {
                                        string formula=(string)cell.Formula;
                                    if ( FormulaStrings.IsOurFormula(formula) ) {
                                        string val=String.Empty;
                                        int nOldSym=-1;
                                        bool bOldHasCheck=false;
                                        bool bOldShwCheck=false;
                                        bool bOldExtra=false;
                                        if ( FormulaStrings.GetParams(formula, ref val, ref nOldSym, ref bOldHasCheck, ref bOldShwCheck, ref bOldExtra) ) {
                                            bc.Value = val;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                // The fonts bar's list position is mapped to a symbology number by
                                // GetSymNo. Each property is set in its own try block, so one
                                // rejected setting does not stop the others.
                                nSym=bc.Symbology= ExcelSymbologyEnabledItem.GetSymNo(this.adxCommandBarFontwareDropDownListSymbologies.ListIndex);
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                bHasCheck=bc.CheckDigit=
                                    this.adxCommandBarFontwareButtonHasCheckDigit.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                bShwCheck=bc.ShwChkDigit=
                                    this.adxCommandBarFontwareButtonShowCheckDigit.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                            }
                            catch (Exception)
                            {
                            }
                            // Resolution by ListIndex: 1 (Low) gives 36, 2 (Medium) gives 20 and 3
                            // (High) gives 15. An index outside the array falls back to 20.
                            short[] nyRes = {36, 20, 15};
                            try
                            {
                                bc.Resolution=nyRes[this.adxCommandBarFontwareDropDownListResolutions.ListIndex-1];
                            }
                            catch (Exception)
                            {
                                bc.Resolution=20;
                            }
                            try
                            {
                                // A size index outside the array falls back to 36.
                                nSize=bc.Size=(short)nTranslPtSize[this.adxCommandBarFontwareDropDownListSizes.ListIndex-1];
                            }
                            catch (Exception)
                            {
                                nSize=bc.Size=36;
                            }
                            try
                            {
                                bool bShwCaption =  this.adxCommandBarFontwareButtonShowCaption.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                                bc.Caption=(short)(bShwCaption ? 1: 0);
                            }
                            catch (Exception)
                            {
                            }
                            // Only a translation failure is fatal. bRE is set, and the rethrow
                            // skips the rest of this cell; the finally block releases bc, and the
                            // method then returns.
                            try
                            {
                                sReturnVal=bc.GetTransString();
                            }
                            catch (Exception ex)
                            {
                                bRE=true;
                                throw ex;
                            }
                            try 
                            {
							    sFontFaceName=bc.GetFontFaceName();
                            }
                            catch (Exception)
                            {
                            }
							// Each cell uses its own temporary QuadeTiaX, released here on
							// success. The finally block catches the paths that throw before this
							// point.
							Marshal.ReleaseComObject(bc);
							bc=null;
						} catch (Exception) {
						} finally {
							if ( bc != null){
								Marshal.ReleaseComObject(bc);
								bc=null;
							}
						}

                        if ( bRE )
                            return;
						
                        // Formula mode writes only when translation produced text. Value mode
                        // always writes, so an empty translation clears the cell.
                        if ( bFormula )
                        {
                            if ( sReturnVal.Equals(string.Empty) == false )
                            {
                                string formula=(string)cell.Formula;
                                FormulaStrings.ApplyFormula(ref formula, str1, nSym, bHasCheck, bShwCheck);
                                cell.Formula=formula;
                            }
                        }
                        else
						    cell.Value = sReturnVal;

						// When bSetBCFont is set, cells that produced no text keep their current
						// font.
						if ( bSetBCFont)
						{
							if ( sReturnVal.Equals(string.Empty) == false )
							{
								cell.Font.Underline=false;
								cell.Font.Bold=false;
								cell.Font.Italic=false;
								cell.Font.Shadow=false;
								cell.Font.Strikethrough=false;
								cell.Font.Subscript=false;
                                cell.Font.Name=sFontFaceName;
								cell.Font.Size=(short)nSize;
							}
						}
						else
						{
							cell.Font.Underline=false;
							cell.Font.Bold=false;
							cell.Font.Italic=false;
							cell.Font.Shadow=false;
							cell.Font.Strikethrough=false;
							cell.Font.Subscript=false;
                            cell.Font.Name=System.Drawing.SystemFonts.DefaultFont.Name;
                            cell.Font.Size=System.Drawing.SystemFonts.DefaultFont.Size;
						}

						cell.Columns.AutoFit();					
                        myEnum.MoveNext();

						cnt++;
						// cnt is tested after it is incremented, so at most 10001 non-empty cells
						// are processed.
						if ( cnt > Max)
							break;
					}				
					rng.Columns.AutoFit();
					rng.Rows.AutoFit();
				}
				return;
			} catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Exception in ExcelCreateBarcodeFontFormula\n\n" + exc.Message );
			}
			return;
		}

        /// <summary>
        /// For selections of more than 20 cells, the user is told that fonts are recommended. OK
        /// continues with ActiveX creation. Cancel, the default button, switches to the fonts bar
        /// and returns false, so ExcelCreate stops. Errors are shown and creation continues.
        /// </summary>
        private bool CheckPlanAndExecuteExcelCreatePlanB()
        {
            bool bCreateActiveXPlanA = true;
            try {
                Excel.Range rng = this.GetCurrentSelectionRange();
                if ( rng != null && rng.Cells != null & rng.Cells.Count > 20)
                {
                    System.Windows.Forms.DialogResult aResult = 
                        System.Windows.Forms.MessageBox.Show("It is recommended to use barcode fonts to create barcodes for your current selection. Do you want to continue creating ActiveX barcode controls for each selected cell? To continue, click OK, to Cancel and switch to the Pelmevia BarcodeMaker Fonts toolbar to create barcodes using fonts click Cancel.",
                                                                "Pelmevia BarcodeMaker",  MessageBoxButtons.OKCancel , MessageBoxIcon.Question , MessageBoxDefaultButton.Button2);
                    if ( aResult.Equals(System.Windows.Forms.DialogResult.Cancel))
                    {
                        bCreateActiveXPlanA = false;
                        this.adxWBCCommandBar.Visible = false;
                        this.adxCommandBarFontware.Visible = true;
                    }
                }
            } catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("Exception in CheckPlanAndExecuteExcelCreatePlanB\n\n" + exc.Message );
            }
            return bCreateActiveXPlanA; 
        }

        /// <summary>
        /// Adds a control of ctrlType to a bar or popup and wires eventHandler to its Click or
        /// Change event, chosen by the type's name. When a handler is given and a control with the
        /// same tag exists, the handler is first removed from that control. Buttons are forced to
        /// caption style. Returns null when container is neither a bar nor a popup.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBarControl AddControl(object container, Type ctrlType, 
            string caption, string controlTag, int before,  bool beginGroup, object eventHandler, bool temporary)
		{
            AddinExpress.MSO.ADXCommandBarControl ctrl = null;
            AddinExpress.MSO.ADXBaseControlCollection controls = null;
            if (container is AddinExpress.MSO.ADXCommandBar)
            {
                controls = (container as AddinExpress.MSO.ADXCommandBar).Controls;
            }
            else if (container is AddinExpress.MSO.ADXCommandBarPopup)
            {
                controls = (container as AddinExpress.MSO.ADXCommandBarPopup).Controls;
            }
            if (controls == null)
                return null;
            if (eventHandler != null)
            {
                ctrl = controls.GetControlByControlTag(controlTag, false);
                if (ctrl != null)
                {
                    switch (ctrlType.Name)
                    {
                       case "ADXCommandBarButton":
                            ctrl.AsButton.Click -= (eventHandler as AddinExpress.MSO.ADXClick_EventHandler);
                            break;
                        case "ADXCommandBarEdit":
                            ctrl.AsEdit.Change -= (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                            break;
                        case "ADXCommandBarComboBox":
                            ctrl.AsComboBox.Change -= (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                            break;
                        case "ADXCommandBarDropDownList":
                            ctrl.AsDropDownList.Change -= (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                            break;
                    }
                }
            }
            ctrl = controls.Add(ctrlType, controlTag, 1, before, temporary);
			ctrl.BeginGroup = beginGroup;
			ctrl.Caption = caption;
            switch (ctrlType.Name)
            {
                case "ADXCommandBarButton":
                    ctrl.AsButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonCaption;
                    if (eventHandler != null)
                        ctrl.AsButton.Click += (eventHandler as AddinExpress.MSO.ADXClick_EventHandler);
                    break;
                case "ADXCommandBarEdit":
                    if (eventHandler != null)
                        ctrl.AsEdit.Change += (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                    break;
                case "ADXCommandBarComboBox":
                    if (eventHandler != null)
                        ctrl.AsComboBox.Change += (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                    break;
                case "ADXCommandBarDropDownList":
                    if (eventHandler != null)
                        ctrl.AsDropDownList.Change += (eventHandler as AddinExpress.MSO.ADXChange_EventHandler);
                    break;
            }
            return ctrl;
		}

        /// <summary>
        /// Initial fonts bar state: check digit off and hidden, caption and linking on, resolution
        /// Medium (ListIndex 2), size 36 (ListIndex 14), first symbology.
        /// </summary>
        private void SetupExcelFontwareToolbar()
        {
            try {
                this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                this.adxCommandBarFontwareButtonLinking.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;


                this.adxCommandBarFontwareDropDownListResolutions.ListIndex = 2;
                this.adxCommandBarFontwareDropDownListSizes.ListIndex = 14;
                this.adxCommandBarFontwareDropDownListSymbologies.ListIndex = 1;
            } catch (Exception exc) {
				System.Windows.Forms.MessageBox.Show("Fontware Excel in SetupExcelFontwareToolbar() has thrown an exception\n\n" +
					exc.Message);
			}
        }

        private void adxCommandBarFontwareButtonSwitchToActiveX_Click(object sender) {
            try
            {
                this.adxWBCCommandBar.Visible=true;
                this.adxCommandBarFontware.Visible=false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When the button is up, a click records the selection's format through
        /// ExcelFormatPaint.Record and presses the button, warning instead when there is nothing to
        /// record. When it is down, a click plays the format onto the selection and releases the
        /// button only if that succeeds, so a failed play leaves it pressed.
        /// </summary>
        private void adxCommandBarFontwareButtonFormatPainter_Click(object sender) {
            try
            {
                Excel.Range rng=this.GetCurrentSelectionRange();
                if ( adxCommandBarFontwareButtonFormatPainter.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonUp )
                {
                    bool bRecord1stCell=ExcelFormatPaint.Record(rng);
                    if (bRecord1stCell ){
                        adxCommandBarFontwareButtonFormatPainter.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                    }
                    else {
                        MessageBox.Show("Format Painter requires a barcode in the selected cell to copy its format. Please select a cell with a barcode. ", "Format Painter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
                else 
                {
                    if ( ExcelFormatPaint.Play(rng) ){
                        this.adxCommandBarFontwareButtonFormatPainter.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                    }
                    else{
                        MessageBox.Show("Format Painter requires a barcode in the selected cell to apply the formatting. Please select a cell or a range of cells with barcodes and then click the Format Painter button to apply the formatting. ", "Format Painter", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Keeps the two check-digit buttons consistent: turning calculation on also shows the
        /// digit, and turning it off hides it. The selection is then re-rendered if it holds only
        /// font-barcode formulas.
        /// </summary>
        private void adxCommandBarFontwareButtonHasCheckDigit_Click(object sender) {
            if ( this.adxCommandBarFontwareButtonHasCheckDigit.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonUp ){
                this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            }
            else{
                this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
            }
            this.OnFontwareSelectionChanged();
        }

        /// <summary>
        /// Turning linking off needs a Yes to the warning, and No is the default button; turning it
        /// on needs no confirmation.
        /// </summary>
        private void adxCommandBarFontwareButtonLinking_Click(object sender) {
            if ( this.adxCommandBarFontwareButtonLinking.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonUp )
                this.adxCommandBarFontwareButtonLinking.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            else
                if ( MessageBox.Show("You are about to turn off barcode linking. If the barcode linking button is unselected the Create Font Barcode Button will only do the barcode translation for the selected input without setting the appropriate font in the selected range, therefore no barcodes will be generated. If you want to perform just translation only without generating barcodes click yes. If you want to create barcodes click no and the link button will remain selected.", 
                    gcs_Pelmevia_BarcodeMaker, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                this.adxCommandBarFontwareButtonLinking.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
            this.OnFontwareSelectionChanged();
        }

        private void adxCommandBarFontwareButtonShowCaption_Click(object sender) {
            if ( this.adxCommandBarFontwareButtonShowCaption.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonUp )
                this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            else
                this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
            this.OnFontwareSelectionChanged();
        }

        /// <summary>
        /// Showing the digit also turns calculation on; hiding it leaves calculation as it is.
        /// </summary>
        private void adxCommandBarFontwareButtonShowCheckDigit_Click(object sender) {
            if ( this.adxCommandBarFontwareButtonShowCheckDigit.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonUp ) {
                this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
            }
            else{
                this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
            }
            this.OnFontwareSelectionChanged();
        }

        private void adxCommandBarFontwareButtonUndo_Click(object sender) {
            this.UndoBarcodeSelectionRange();
        }

        private void adxCommandBarFontwareDropDownListResolutions_Change(object sender) {
            this.OnFontwareSelectionChanged();
        }

        private void adxCommandBarFontwareDropDownListSizes_Change(object sender) {
            this.OnFontwareSelectionChanged();
        }

        /// <summary>
        /// Loads the chosen symbology's defaults into the fonts bar, then enables only the controls
        /// that symbology lets change. The default size is looked up in the size list: 36 is at
        /// position 13 and selects ListIndex 14. A size not in the list leaves the selection
        /// unchanged.
        /// </summary>
        private void OnPrepareSymProps()
        {
            try {
                ExcelSymbologyEnabledItemCollection pColl=new ExcelSymbologyEnabledItemCollection();
                int nSym=ExcelSymbologyEnabledItem.GetSymNo(this.adxCommandBarFontwareDropDownListSymbologies.ListIndex);
                ExcelSymbologyEnabledItem pItem=pColl.GetPropItem(nSym);
                if ( pItem != null){
                    if ( pItem.m_bDefaultHasCheck )
                        this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                    else
                        this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

                    if ( pItem.m_bDefaultShwCheck )
                        this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                    else
                        this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

                    this.adxCommandBarFontwareDropDownListResolutions.ListIndex=pItem.m_nDefaultRes;

                    int[] pSizes={8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72};
                    for (int i=0; i < pSizes.Length; i++)
                    {
                        if ( pSizes[i] == Convert.ToInt32(pItem.m_nDefaultSize))
                            this.adxCommandBarFontwareDropDownListSizes.ListIndex=i+1;
                    }

                    if ( pItem.m_nDefaultCaption > 0)
                        this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                    else
                        this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                }

                this.adxCommandBarFontwareDropDownListSizes.Enabled =      pColl.GetEnable(nSym,ExcelSymbologyEnabledItemCollection.EnablesList.SizeCanChange);
                this.adxCommandBarFontwareDropDownListResolutions.Enabled =pColl.GetEnable(nSym,ExcelSymbologyEnabledItemCollection.EnablesList.ResCanChange);
                this.adxCommandBarFontwareButtonShowCaption.Enabled =      pColl.GetEnable(nSym,ExcelSymbologyEnabledItemCollection.EnablesList.CaptionCanChange);
                this.adxCommandBarFontwareButtonHasCheckDigit.Enabled =    pColl.GetEnable(nSym,ExcelSymbologyEnabledItemCollection.EnablesList.HasDigitCanChange);
                this.adxCommandBarFontwareButtonShowCheckDigit.Enabled =   pColl.GetEnable(nSym,ExcelSymbologyEnabledItemCollection.EnablesList.ShowCheckDigitCanChange);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Defaults are loaded before the re-render, so the re-render uses the new symbology's
        /// settings.
        /// </summary>
        private void adxCommandBarFontwareDropDownListSymbologies_Change(object sender) {
            try
            {
                this.OnPrepareSymProps();
                this.OnFontwareSelectionChanged();
            }
            catch (Exception)
            {
            }
        }

        private void adxCommandBarFontwareButtonBarcodeIt_Click(object sender) {
            this.OnCreateFontwareBarcode();
        }

        /// <summary>
        /// True only when every cell of the current selection, up to 10001 of them, holds a formula
        /// that FormulaStrings.IsOurFormula recognises. Any error gives false. With no range
        /// selected the result stays true, so callers test for null first.
        /// </summary>
        private bool HasFormula(Excel.Range range)
        {
            bool bHasFormula=true; 
            try {
                Excel.Range rng = this.GetCurrentSelectionRange();
                if ( rng != null){

                    IEnumerator myEnum=rng.Cells.GetEnumerator();
                    myEnum.MoveNext();
                    int cnt=0;
                    int Max=10000;

                    while ( myEnum.Current != null )
                    {
                        Excel.Range cell=(Excel.Range)myEnum.Current;
                        string sFormula=(string)cell.Formula;

                        if ( FormulaStrings.IsOurFormula(sFormula) == false) {
                            bHasFormula = false;
                            break;
                        }
                        myEnum.MoveNext();

                        cnt++;
                        if ( cnt > Max)
                            break;
                    }
                }
            } catch (Exception) {
                bHasFormula=false; 
            }
            return bHasFormula;
        }

        /// <summary>
        /// Fonts bar changes re-render the selection at once, but only when it already consists of
        /// font-barcode formulas; other data waits for the Create button.
        /// </summary>
        private void OnFontwareSelectionChanged()
        {
            try {
                Excel.Range rng=this.GetCurrentSelectionRange();
                if ( rng!=null && this.HasFormula(rng) )
                    this.OnCreateFontwareBarcode();
            } catch (Exception exc) {
                System.Windows.Forms.MessageBox.Show("An exception occurred in OnFontwareSelectionChanged() \n\n" + exc.Message );
            }
        }

        /// <summary>
        /// With linking on, cells get formulas that keep the source value; with linking off, they
        /// get the translated string as a value. Both modes set the barcode font.
        /// </summary>
        private void OnCreateFontwareBarcode()
        {
            try
            {
                if ( this.adxCommandBarFontwareButtonLinking.State == AddinExpress.MSO.ADXMsoButtonState.msoButtonDown )
                    this.ExcelCreateBarcodeFontFormula(true,true);
                else
                    this.ExcelCreateBarcodeFontFormula(false,true);
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show("An exception occurred in OnCreateFontwareBarcode() \n\n" + exc.Message );
            }
        }

        /// <summary>
        /// Chooses the visible bar from Excel's selection. A selected barcode control shows the
        /// ActiveX bar, a range of font-barcode formulas shows the fonts bar, and anything else
        /// keeps the current bar. The very first call shows the fonts bar.
        /// </summary>
        private void SwitchToolbarSelection()
        {
            try {
                if ( this.m_bFirstTimeSwitch ){
                    this.adxWBCCommandBar.Visible = false;
                    this.adxCommandBarFontware.Visible = true;
                    this.m_bFirstTimeSwitch = false;
                }
                if ( this.ExcelApp.Selection is Excel.OLEObject)
				{
					Excel.OLEObject obj=(Excel.OLEObject)this.ExcelApp.Selection;
					if ( obj.ProgId == gcs_WBC_CONTROL_NAME )
					{
                            this.adxWBCCommandBar.Visible = true;
                            this.adxCommandBarFontware.Visible = false;
					}
				}
                else
                {
                    Excel.Range rng=this.GetCurrentSelectionRange();
                    if ( rng != null && this.HasFormula(rng)){
                            this.adxWBCCommandBar.Visible = false;
                            this.adxCommandBarFontware.Visible = true;
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// When a single cell holding a font-barcode formula is selected, the fonts bar is loaded
        /// from it. Symbology and check-digit flags come from the formula's parameters, resolution
        /// and caption from marker substrings in the font name, and size from the font size.
        /// </summary>
        private void adxExcelEvents_SheetSelectionChange(object sender, object sheet, object range) {
            try {
                Excel.Range rng = this.GetCurrentSelectionRange();
                if ( rng != null && rng.Cells.Count == 1 && HasFormula(rng) )
                {
                    System.Collections.IEnumerator myEnum=rng.Cells.GetEnumerator();
                    myEnum.MoveNext();
					Excel.Range cell=(Excel.Range)myEnum.Current;
                    string sFormula=(string)cell.Formula;
                    string val=String.Empty;
                    int nSymNo=-1;
                    bool bHasCheck=false;
                    bool bShwCheck=false;
                    bool bExtra=false;
                    if ( FormulaStrings.GetParams(sFormula, ref val, ref nSymNo, ref bHasCheck, ref bShwCheck, ref bExtra) ) {

                        this.adxCommandBarFontwareDropDownListSymbologies.ListIndex = 
                            ExcelSymbologyEnabledItem.GetIndexNo(nSymNo);
                        this.OnPrepareSymProps();
                        if ( bHasCheck )
                            this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                        else
                            this.adxCommandBarFontwareButtonHasCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;
                        
                        if ( bShwCheck )
                            this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                        else
                            this.adxCommandBarFontwareButtonShowCheckDigit.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

                        string fontName=(string)cell.Font.Name;
                        // Resolution markers are checked in the order M, L, H, and the last one
                        // found wins. A name with none keeps the resolution set by
                        // OnPrepareSymProps.
                        if ( fontName.IndexOf(" EM") >= 0 )
                            this.adxCommandBarFontwareDropDownListResolutions.ListIndex = (int)BarcodeRes.Med;
                        if ( fontName.IndexOf(" EL") >= 0 )
                            this.adxCommandBarFontwareDropDownListResolutions.ListIndex = (int)BarcodeRes.Low;
                        if ( fontName.IndexOf(" EH") >= 0 )
                            this.adxCommandBarFontwareDropDownListResolutions.ListIndex = (int)BarcodeRes.High;

                        int[] pSizes={8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72};
                        for (int i=0; i < pSizes.Length; i++)
                        {
                            if ( pSizes[i] == Convert.ToInt32(cell.Font.Size))
                                this.adxCommandBarFontwareDropDownListSizes.ListIndex=i+1;
                        }

                        // Any of the three caption markers turns the caption button on; otherwise
                        // it is released.
                        if ( fontName.IndexOf(" EMC")>= 0 || fontName.IndexOf(" ELC")>= 0 || fontName.IndexOf(" EHC")>= 0 )
                            this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonDown;
                        else
                            this.adxCommandBarFontwareButtonShowCaption.State = AddinExpress.MSO.ADXMsoButtonState.msoButtonUp;

                    }
                }
            } catch (Exception) {
            }
        }
        private void adxExcelEvents_SheetChange(object sender, object sheet, object range) {
            try {
                Excel.Range rng = this.GetCurrentSelectionRange();
                if ( rng != null){
                    IEnumerator myEnum=rng.Cells.GetEnumerator();
                    myEnum.MoveNext();
					int cnt=0;
					int Max=500;

                    while ( myEnum.Current != null )
                    {
                        Excel.Range cell=(Excel.Range)myEnum.Current;
						string sValue=Convert.ToString(cell.Value);
                        string sFont=(string)cell.Font.Name;
                        // A cell that still uses a PELMEVIA font but whose value has been cleared goes
                        // back to the system default font. Only the first 501 selected cells are
                        // checked.
                        if ( sFont.IndexOf("PELMEVIA") >= 0)
                        {
						    if ( sValue == "" || sValue == null )
						    {
							    cell.Font.Underline=false;
							    cell.Font.Bold=false;
							    cell.Font.Italic=false;
							    cell.Font.Shadow=false;
							    cell.Font.Strikethrough=false;
							    cell.Font.Subscript=false;
							    cell.Font.Name=System.Drawing.SystemFonts.DefaultFont.Name;
							    cell.Font.Size=System.Drawing.SystemFonts.DefaultFont.Size;
						    }
                        }
                        myEnum.MoveNext();
						cnt++;
						if ( cnt > Max)
							break;
					}				
				}
			} catch (Exception) {
			}
        }

        private void adxExcelEvents_AfterCalculate(object sender, EventArgs e) {
        }

        private void adxExcelEvents_SheetCalculate(object sender, object hostObj) {
        }


        /// <summary>
        /// Rebuilds the bar names and descriptions from gcs_BarcodeMaker. The ActiveX bar's
        /// resulting name equals the title IsToolBarVisibleInExcel2000 searches for.
        /// </summary>
        private  void LoadLanguageStrings()
        {
            try {
                this.adxWBCCommandBar.CommandBarName = "Pelmevia " + gcs_BarcodeMaker + " ActiveX";
                this.adxCommandBarFontware.CommandBarName = "Pelmevia " + gcs_BarcodeMaker + " Fonts";
                this.adxWBCCommandBar.Description =  "Pelmevia " + gcs_BarcodeMaker + " ActiveX Toolbar";
                this.Description = gcs_BarcodeMaker + " Addin Module";
            } catch (Exception) {
            }
        }
    }
}
