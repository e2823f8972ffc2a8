/*
 * Declares the click, double-click and mouse events of an Access page as a dispatch interface,
 * with one matching delegate per event; DblClick's Cancel lets a handler stop the action.
 */
using System.Runtime.InteropServices;

namespace Pelmevia.Access9.Interop.Access
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _PageEvents
	{
		void Click();
		void DblClick(ref short Cancel);
		void MouseDown(ref short Button, ref short Shift, ref float X, ref float Y);
		void MouseMove(ref short Button, ref short Shift, ref float X, ref float Y);
		void MouseUp(ref short Button, ref short Shift, ref float X, ref float Y);
	}

	[ComVisible(false)] public delegate void _PageEvents_ClickEventHandler();
	/// <summary>
	/// Cancel is out here, so the handler must assign it before returning.
	/// </summary>
	[ComVisible(false)] public delegate void _PageEvents_DblClickEventHandler(out short Cancel);
	[ComVisible(false)] public delegate void _PageEvents_MouseDownEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
	[ComVisible(false)] public delegate void _PageEvents_MouseMoveEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
	[ComVisible(false)] public delegate void _PageEvents_MouseUpEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
}
