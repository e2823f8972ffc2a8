using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Pelmevia.Hooks {
	// A low-level mouse hook: every mouse message of the session raises OnMouseActivity, and a left
	// double-click on the current barcode is handed to the add-in and kept from the application.
	public class MouseActivityHook {

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT {
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct MSLLHOOKSTRUCT {
			public POINT pt;
			public int mouseData;
			public int flags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32", SetLastError=true)]
		private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32", SetLastError=true)]
		private static extern int UnhookWindowsHookEx(IntPtr idHook);

		[DllImport("user32")]
		private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

		private const int WH_MOUSE_LL = 14;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_LBUTTONUP = 0x202;
		private const int WM_LBUTTONDBLCLK = 0x203;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_RBUTTONUP = 0x205;
		private const int WM_RBUTTONDBLCLK = 0x206;
		private const int WM_MBUTTONDOWN = 0x207;
		private const int WM_MBUTTONUP = 0x208;
		private const int WM_MBUTTONDBLCLK = 0x209;
		private const int WM_MOUSEWHEEL = 0x20A;

		public event MouseEventHandler OnMouseActivity;
		public GardaLix.AddinModule barcodeAddin;

		private IntPtr hMouseHook = IntPtr.Zero;
		// user32 holds only a pointer to the procedure: the delegate is kept here so that the
		// collector does not free it while the hook is installed.
		private HookProc mouseHookProcedure;

		public MouseActivityHook(bool install) {
			if (!install)
				return;
			this.mouseHookProcedure = new HookProc(this.MouseHookProc);
			this.hMouseHook = SetWindowsHookEx(WH_MOUSE_LL, this.mouseHookProcedure,
				Marshal.GetHINSTANCE(typeof(MouseActivityHook).Module), 0);
			if (this.hMouseHook == IntPtr.Zero)
				throw new Win32Exception(Marshal.GetLastWin32Error());
		}

		public void Stop(bool uninstall, bool throwExceptions) {
			if (uninstall && this.hMouseHook != IntPtr.Zero) {
				int ok = UnhookWindowsHookEx(this.hMouseHook);
				this.hMouseHook = IntPtr.Zero;
				if (ok == 0 && throwExceptions)
					throw new Win32Exception(Marshal.GetLastWin32Error());
			}
		}

		private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam) {
			if (nCode >= 0) {
				int msg = wParam.ToInt32();
				MSLLHOOKSTRUCT data = (MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(MSLLHOOKSTRUCT));
				MouseButtons button = MouseButtons.None;
				int clicks = 1;
				short delta = 0;
				switch (msg) {
					case WM_LBUTTONDBLCLK:
						clicks = 2;
						button = MouseButtons.Left;
						break;
					case WM_LBUTTONDOWN:
					case WM_LBUTTONUP:
						button = MouseButtons.Left;
						break;
					case WM_RBUTTONDBLCLK:
						clicks = 2;
						button = MouseButtons.Right;
						break;
					case WM_RBUTTONDOWN:
					case WM_RBUTTONUP:
						button = MouseButtons.Right;
						break;
					case WM_MBUTTONDBLCLK:
						clicks = 2;
						button = MouseButtons.Middle;
						break;
					case WM_MBUTTONDOWN:
					case WM_MBUTTONUP:
						button = MouseButtons.Middle;
						break;
					case WM_MOUSEWHEEL:
						// The wheel's distance is the high word of mouseData.
						delta = (short)(data.mouseData >> 16);
						clicks = 0;
						break;
					default:
						clicks = 0;
						break;
				}

				if (this.OnMouseActivity != null)
					this.OnMouseActivity(this, new MouseEventArgs(button, clicks, data.pt.x, data.pt.y, delta));

				// The add-in answers false when the double-click fell on the current barcode, which
				// it has then activated: the click goes no further.
				if (msg == WM_LBUTTONDBLCLK && this.barcodeAddin != null && !this.barcodeAddin.OnLButtonDblClick(data.pt))
					return new IntPtr(1);
			}
			return CallNextHookEx(this.hMouseHook, nCode, wParam, lParam);
		}
	}
}
