/*
 * Receives the control's event calls as a COM sink and forwards each to the one delegate the event
 * provider stored in it.
 */
using System.Runtime.InteropServices;
namespace PushLib
{
    /// <summary>
    /// Helper class wires up event notifications
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DctPushEvents_SinkHelper : _DctPushEvents
    {
        // Add the members for each event that will use this helper
        public _DctPushEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _DctPushEvents_KeyPressEventHandler m_KeyPressDelegate;
        public _DctPushEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _DctPushEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DctPushEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DctPushEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _DctPushEvents_DblClickEventHandler m_DblClickDelegate;
        public _DctPushEvents_ClickEventHandler m_ClickDelegate;
        /// <summary>
        /// Cookie from Advise; the provider hands it to Unadvise to detach just this helper.
        /// </summary>
        public int m_dwCookie;

        // Member access method for each event
        public void KeyUp(ref short KeyCode, short Shift)
        {
            // Every advised helper is called for every event, but the provider fills only one
            // delegate per helper, so the other event methods find null and return without effect.
            if (null != m_KeyUpDelegate)
                m_KeyUpDelegate(ref KeyCode, Shift);
        }
        public void KeyPress(ref short KeyAscii)
        {
            if (null != m_KeyPressDelegate)
                m_KeyPressDelegate(ref KeyAscii);
        }
        /// <summary>
        /// As in KeyUp, KeyCode is forwarded by reference, so a handler's change returns to the
        /// control.
        /// </summary>
        public void KeyDown(ref short KeyCode, short Shift)
        {
            if (null != m_KeyDownDelegate)
                m_KeyDownDelegate(ref KeyCode, Shift);
        }
        public void MouseUp(short Button, short Shift, int X, int Y)
        {
            if (null != m_MouseUpDelegate)
                m_MouseUpDelegate(Button, Shift, X, Y);
        }
        public void MouseDown(short Button, short Shift, int X, int Y)
        {
            if (null != m_MouseDownDelegate)
                m_MouseDownDelegate(Button, Shift, X, Y);
        }
        public void MouseMove(short Button, short Shift, int X, int Y)
        {
            if (null != m_MouseMoveDelegate)
                m_MouseMoveDelegate(Button, Shift, X, Y);
        }
        public void DblClick()
        {
            if (null != m_DblClickDelegate)
                m_DblClickDelegate();
        }
        public void Click()
        {
            if (null != m_ClickDelegate)
                m_ClickDelegate();
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the event provider, creates helpers.
        /// </summary>
        internal _DctPushEvents_SinkHelper()
        {
            // Starts with cookie zero and all eight delegate slots empty; the provider sets the
            // cookie and one delegate after Advise.
            m_dwCookie = 0;
            // Initialize all delegates
            m_KeyUpDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyDownDelegate = null;
            m_MouseUpDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_DblClickDelegate = null;
            m_ClickDelegate = null;
        }
   }
}
