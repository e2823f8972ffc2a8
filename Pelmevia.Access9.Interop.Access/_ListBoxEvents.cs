/*
 * Declares the events an Access list box raises, as a dispatch interface with one method per event
 * and a matching delegate for each handler. Events that pass Cancel by reference let a handler
 * stop the action; mouse events report the button, the shift state and a float position, and key
 * events report a key code or character.
 */
using System.Runtime.InteropServices;

namespace Pelmevia.Access9.Interop.Access
{
	/// <summary>
	/// InterfaceIsIDispatch means members are reached only through IDispatch by dispatch id, not
	/// through a vtable.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ListBoxEvents
	{
		void BeforeUpdate(ref short Cancel);
		void AfterUpdate();
		void Enter();
		void Exit(ref short Cancel);
		void GotFocus();
		void LostFocus();
		void Click();
		void DblClick(ref short Cancel);
		void MouseDown(ref short Button, ref short Shift, ref float X, ref float Y);
		void MouseMove(ref short Button, ref short Shift, ref float X, ref float Y);
		void MouseUp(ref short Button, ref short Shift, ref float X, ref float Y);
		void KeyDown(ref short KeyCode, ref short Shift);
		void KeyPress(ref short KeyAscii);
		void KeyUp(ref short KeyCode, ref short Shift);
	}

	/// <summary>
	/// The BeforeUpdate, Exit and DblClick delegates take Cancel as out, so every handler must
	/// assign it before returning.
	/// </summary>
	[ComVisible(false)] public delegate void _ListBoxEvents_BeforeUpdateEventHandler(out short Cancel);
	[ComVisible(false)] public delegate void _ListBoxEvents_AfterUpdateEventHandler();
	[ComVisible(false)] public delegate void _ListBoxEvents_EnterEventHandler();
	[ComVisible(false)] public delegate void _ListBoxEvents_ExitEventHandler(out short Cancel);
	[ComVisible(false)] public delegate void _ListBoxEvents_GotFocusEventHandler();
	[ComVisible(false)] public delegate void _ListBoxEvents_LostFocusEventHandler();
	[ComVisible(false)] public delegate void _ListBoxEvents_ClickEventHandler();
	[ComVisible(false)] public delegate void _ListBoxEvents_DblClickEventHandler(out short Cancel);
	[ComVisible(false)] public delegate void _ListBoxEvents_MouseDownEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
	[ComVisible(false)] public delegate void _ListBoxEvents_MouseMoveEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
	[ComVisible(false)] public delegate void _ListBoxEvents_MouseUpEventHandler(ref short Button, ref short Shift, ref float X, ref float Y);
	[ComVisible(false)] public delegate void _ListBoxEvents_KeyDownEventHandler(ref short KeyCode, ref short Shift);
	/// <summary>
	/// KeyAscii is passed by reference, so the value a handler assigns goes back to the caller.
	/// </summary>
	[ComVisible(false)] public delegate void _ListBoxEvents_KeyPressEventHandler(ref short KeyAscii);
	[ComVisible(false)] public delegate void _ListBoxEvents_KeyUpEventHandler(ref short KeyCode, ref short Shift);
}
