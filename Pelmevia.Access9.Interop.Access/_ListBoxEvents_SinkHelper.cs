/*
 * Forwards each list box event of the _ListBoxEvents interface to a matching delegate held in a
 * public field, so .NET handlers can receive the calls. Each event method checks its own delegate
 * field. When that field is null, the method returns without doing anything; otherwise it invokes
 * that delegate and returns. The fields are assigned from outside the class. The constructor
 * starts every delegate as null and the integer cookie at zero.
 */
using System.Runtime.InteropServices;

namespace Pelmevia.Access9.Interop.Access
{
    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None stops a class
    /// interface from being generated, so COM callers reach the object only through _ListBoxEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ListBoxEvents_SinkHelper : _ListBoxEvents
    {
        /// <summary>
        /// Assigning a delegate field replaces whatever delegate was there before, and leaving it
        /// null turns the matching event method into a no-op.
        /// </summary>
        public _ListBoxEvents_BeforeUpdateEventHandler
            m_BeforeUpdateDelegate;

        public _ListBoxEvents_AfterUpdateEventHandler
            m_AfterUpdateDelegate;

        public _ListBoxEvents_EnterEventHandler m_EnterDelegate;

        public _ListBoxEvents_ExitEventHandler m_ExitDelegate;

        public _ListBoxEvents_GotFocusEventHandler
            m_GotFocusDelegate;

        public _ListBoxEvents_LostFocusEventHandler
            m_LostFocusDelegate;

        public _ListBoxEvents_ClickEventHandler m_ClickDelegate;

        public _ListBoxEvents_DblClickEventHandler
            m_DblClickDelegate;

        public _ListBoxEvents_MouseDownEventHandler
            m_MouseDownDelegate;

        public _ListBoxEvents_MouseMoveEventHandler
            m_MouseMoveDelegate;

        public _ListBoxEvents_MouseUpEventHandler
            m_MouseUpDelegate;

        public _ListBoxEvents_KeyDownEventHandler
            m_KeyDownDelegate;

        public _ListBoxEvents_KeyPressEventHandler
            m_KeyPressDelegate;

        public _ListBoxEvents_KeyUpEventHandler m_KeyUpDelegate;

        /// <summary>
        /// An integer stored alongside the delegates; none of this class's methods read it, and the
        /// constructor sets it to 0.
        /// </summary>
        public int m_dwCookie;

        public void BeforeUpdate(ref short Cancel) {
            if (m_BeforeUpdateDelegate != null)
            {
                // The delegate takes Cancel as out, so it must assign it, and the value the caller
                // passed in is overwritten rather than read; with no delegate, Cancel keeps the
                // caller's value.
                m_BeforeUpdateDelegate(out Cancel);
                return;
            }
        }

        public void AfterUpdate() {
            if (m_AfterUpdateDelegate != null)
            {
                m_AfterUpdateDelegate();
                return;
            }
        }

        public void Enter() {
            if (m_EnterDelegate != null)
            {
                m_EnterDelegate();
                return;
            }
        }

        public void Exit(ref short Cancel) {
            if (m_ExitDelegate != null)
            {
                // As in BeforeUpdate, the out parameter forces the handler to set Cancel,
                // replacing the incoming value.
                m_ExitDelegate(out Cancel);
                return;
            }
        }

        public void GotFocus() {
            if (m_GotFocusDelegate != null)
            {
                m_GotFocusDelegate();
                return;
            }
        }

        public void LostFocus() {
            if (m_LostFocusDelegate != null)
            {
                m_LostFocusDelegate();
                return;
            }
        }

        public void Click() {
            if (m_ClickDelegate != null)
            {
                m_ClickDelegate();
                return;
            }
        }

        public void DblClick(ref short Cancel) {
            if (m_DblClickDelegate != null)
            {
                // The same out rule applies here, so DblClick's Cancel is always written when a
                // handler is present.
                m_DblClickDelegate(out Cancel);
                return;
            }
        }

        public void MouseDown(ref short Button, ref short Shift, 
                              ref float x, ref float y) {
            if (m_MouseDownDelegate != null)
            {
                // Button, Shift, x and y go by reference, so a handler that changes them changes
                // the caller's variables as well.
                m_MouseDownDelegate(ref Button, ref Shift, ref x, ref y);
                return;
            }
        }

        public void MouseMove(ref short Button, ref short Shift, 
                              ref float x, ref float y) {
            if (m_MouseMoveDelegate != null)
            {
                m_MouseMoveDelegate(ref Button, ref Shift, ref x, ref y);
                return;
            }
        }

        public void MouseUp(ref short Button, ref short Shift, 
                            ref float x, ref float y) {
            if (m_MouseUpDelegate != null)
            {
                m_MouseUpDelegate(ref Button, ref Shift, ref x, ref y);
                return;
            }
        }

        public void KeyDown(ref short KeyCode, ref short Shift) {
            if (m_KeyDownDelegate != null)
            {
                // KeyCode and Shift are passed by reference, so a handler's changes flow back to
                // the caller.
                m_KeyDownDelegate(ref KeyCode, ref Shift);
                return;
            }
        }

        public void KeyPress(ref short KeyAscii) {
            if (m_KeyPressDelegate != null)
            {
                // KeyAscii is passed by reference: if a handler sets it to 0, the caller's
                // KeyAscii reads 0 after the call.
                m_KeyPressDelegate(ref KeyAscii);
                return;
            }
        }

        public void KeyUp(ref short KeyCode, ref short Shift) {
            if (m_KeyUpDelegate != null)
            {
                m_KeyUpDelegate(ref KeyCode, ref Shift);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a helper. The explicit assignments
        /// repeat the defaults the runtime already gives to fields.
        /// </summary>
        internal _ListBoxEvents_SinkHelper() {
            m_dwCookie = 0;
            m_BeforeUpdateDelegate = null;
            m_AfterUpdateDelegate = null;
            m_EnterDelegate = null;
            m_ExitDelegate = null;
            m_GotFocusDelegate = null;
            m_LostFocusDelegate = null;
            m_ClickDelegate = null;
            m_DblClickDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseUpDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyUpDelegate = null;
        }
    }
}
