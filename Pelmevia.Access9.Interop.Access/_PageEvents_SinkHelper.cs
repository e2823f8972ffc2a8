/*
 * Implements the _PageEvents interface by forwarding each event method to its matching public
 * delegate field, skipping the call when that field is null. The internal constructor starts every
 * field at null or zero, and handlers are then assigned to the fields directly.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Pelmevia.Access9.Interop.Access{
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _PageEvents_SinkHelper: _PageEvents{
		public _PageEvents_ClickEventHandler m_ClickDelegate;

		public _PageEvents_DblClickEventHandler m_DblClickDelegate;

		public _PageEvents_MouseDownEventHandler m_MouseDownDelegate;

		public _PageEvents_MouseMoveEventHandler m_MouseMoveDelegate;

		public _PageEvents_MouseUpEventHandler m_MouseUpDelegate;

		public int m_dwCookie;

		public void Click()
		{
			if (m_ClickDelegate != null)
			{
				m_ClickDelegate();
			}
		}

		public void DblClick(ref short Cancel)
		{
			if (m_DblClickDelegate != null)
			{
				// Cancel is handed to the handler as out, so the handler must set it and that
				// value flows back to the caller; with no handler, Cancel keeps the value it came
				// in with.
				m_DblClickDelegate(out Cancel);
			}
		}

		public void MouseDown(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if (m_MouseDownDelegate != null)
			{
				// The arguments pass by ref, so any change the handler makes reaches the caller.
				m_MouseDownDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void MouseMove(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if (m_MouseMoveDelegate != null)
			{
				m_MouseMoveDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		public void MouseUp(ref short Button, ref short Shift, ref float X, ref float Y)
		{
			if (m_MouseUpDelegate != null)
			{
				m_MouseUpDelegate(ref Button, ref Shift, ref X, ref Y);
			}
		}

		internal _PageEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ClickDelegate = null;
			m_DblClickDelegate = null;
			m_MouseDownDelegate = null;
			m_MouseMoveDelegate = null;
			m_MouseUpDelegate = null;
		}
	}
}
