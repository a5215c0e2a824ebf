/*
 * Connects .NET handlers to the control's events and disconnects them. Each added handler gets its
 * own _DctPushEvents_SinkHelper, advised on the control's connection point and kept in
 * m_aEventSinkHelpers with its cookie; the control then calls every helper for each event, and
 * each helper forwards only to the single delegate it holds. The connection point is looked up on
 * the first add and released when the last helper of any event is removed, after which the next
 * add looks it up again. Every add, remove and Finalize call locks this instance, so they run one
 * at a time.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections;
namespace PushLib
{
    sealed partial class _DctPushEvents_EventProvider : _DctPushEvents_Event, IDisposable
    {
        /// <summary>
        /// The control's object, cast once in the constructor; Init asks it for the connection
        /// point each time a connection opens.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One helper per added handler, in the order added; null until the first add and again
        /// after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no connection is open; each add_ method tests it to decide whether to call
        /// Init first.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs only inside an add_ method's lock when m_ConnectionPoint is null; it finds the
        /// connection point for _DctPushEvents and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            UCOMIConnectionPoint pCP = null;
            // The IID is read from the Guid attribute of the _DctPushEvents type, so the lookup
            // asks for exactly the outgoing interface declared there.
            Guid IID_Events = typeof(_DctPushEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref IID_Events, out pCP);
            m_ConnectionPoint = pCP;
            // A fresh list per connection keeps the count used by the remove_ methods limited to
            // helpers advised on the current connection point.
            m_aEventSinkHelpers = new ArrayList();
        }
        // ********* Define pair of methods to support each event this object can source **********
        public void add_KeyUp(_DctPushEvents_KeyUpEventHandler dEvent)
        {
            // Locking this provider makes add, remove and Finalize run one at a time, so the list
            // and connection point never change under another call.
            System.Threading.Monitor.Enter(this);
            try
            {
                // True on the first add and on the first add after the last remove, both of which
                // leave the connection point null.
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                // A new helper per call, even when the same delegate is added twice; each copy
                // gets its own cookie and each remove takes out one.
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                // Should Advise throw, the helper is never stored, so the list only holds helpers
                // that were advised.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                // The cookie is what remove_KeyUp and Finalize later pass to Unadvise to detach
                // exactly this helper.
                helper.m_dwCookie = dwCookie;
                helper.m_KeyUpDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Released in finally so that a failing Init or Advise does not leave the provider
                // locked.
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_KeyUp(_DctPushEvents_KeyUpEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null when nothing was ever added or the last helper was removed; there is
                // nothing to detach then.
                if (null == m_aEventSinkHelpers)
                    return;
                // The count is taken before RemoveAt; the loop breaks right after removing, so it
                // never reads an index past the shortened list.
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Delegate equality compares target and method, so a fresh delegate for the
                    // same method and instance matches the one added; the null check skips helpers
                    // made for other events.
                    if (helper.m_KeyUpDelegate != null && helper.m_KeyUpDelegate.Equals(dEvent))
                    {
                        // Only the first match is removed; a handler added twice needs two remove
                        // calls.
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // nConnections counts helpers of all eight events, so the connection
                        // closes only when this was the very last helper. Example: a Click and a
                        // KeyUp helper give a count of 2, so removing KeyUp leaves the connection
                        // open for Click.
                        if (1 == nConnections)
                        {
                            // Releasing and nulling both fields returns the provider to its
                            // starting state, so the next add_ call runs Init again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_KeyPress(_DctPushEvents_KeyPressEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the KeyPress slot is filled, so this helper ignores the other seven events
                // the control fires at it.
                helper.m_KeyPressDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_KeyPress(_DctPushEvents_KeyPressEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Removing a handler that was never added finds no match and leaves the list and
                // connection unchanged.
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_KeyPressDelegate != null && helper.m_KeyPressDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_KeyDown(_DctPushEvents_KeyDownEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // KeyDown handlers get KeyCode by reference through the helper, so a value they
                // write returns to the control.
                helper.m_KeyDownDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_KeyDown(_DctPushEvents_KeyDownEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_KeyDownDelegate != null && helper.m_KeyDownDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // Nulling the list here is what the early return at the top of each
                            // remove_ method checks for.
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_MouseUp(_DctPushEvents_MouseUpEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Each handler is a separate sink on the control, so with n helpers the control
                // makes n calls per event fired.
                helper.m_MouseUpDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_MouseUp(_DctPushEvents_MouseUpEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseUpDelegate != null && helper.m_MouseUpDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_MouseDown(_DctPushEvents_MouseDownEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                // A MouseDown handler is detached only by passing an equal delegate to
                // remove_MouseDown; another event's remove finds no match for it.
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_MouseDownDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_MouseDown(_DctPushEvents_MouseDownEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseDownDelegate != null && helper.m_MouseDownDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_MouseMove(_DctPushEvents_MouseMoveEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // MouseMove may fire many times; every firing reaches each helper, and those made
                // for other events return at once.
                helper.m_MouseMoveDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_MouseMove(_DctPushEvents_MouseMoveEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_MouseMoveDelegate != null && helper.m_MouseMoveDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // After this, m_aEventSinkHelpers is null until the next add, so a
                            // later remove of any event returns at once.
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_DblClick(_DctPushEvents_DblClickEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // DblClick and Click carry no arguments; the helper calls the stored delegate
                // directly when its slot is set.
                helper.m_DblClickDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_DblClick(_DctPushEvents_DblClickEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_DblClickDelegate != null && helper.m_DblClickDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void add_Click(_DctPushEvents_ClickEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }
                _DctPushEvents_SinkHelper helper = new _DctPushEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_ClickDelegate = dEvent;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_Click(_DctPushEvents_ClickEventHandler dEvent)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null == m_aEventSinkHelpers)
                    return;
                int nConnections = m_aEventSinkHelpers.Count;
                for (int i = 0; i < nConnections; i++)
                {
                    _DctPushEvents_SinkHelper helper = (_DctPushEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (helper.m_ClickDelegate != null && helper.m_ClickDelegate.Equals(dEvent))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // As in the other remove_ methods, the shared count, not a per-event
                        // count, decides when the connection closes.
                        if (1 == nConnections)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Explicit implementations send the interface's event add and remove, as used by the
        /// runtime, to the public add_ and remove_ methods.
        /// </summary>
        event _DctPushEvents_KeyUpEventHandler _DctPushEvents_Event.KeyUp { add { add_KeyUp(value); } remove { remove_KeyUp(value); } }
        event _DctPushEvents_KeyPressEventHandler _DctPushEvents_Event.KeyPress { add { add_KeyPress(value); } remove { remove_KeyPress(value); } }
        event _DctPushEvents_KeyDownEventHandler _DctPushEvents_Event.KeyDown { add { add_KeyDown(value); } remove { remove_KeyDown(value); } }
        event _DctPushEvents_MouseUpEventHandler _DctPushEvents_Event.MouseUp { add { add_MouseUp(value); } remove { remove_MouseUp(value); } }
        event _DctPushEvents_MouseDownEventHandler _DctPushEvents_Event.MouseDown { add { add_MouseDown(value); } remove { remove_MouseDown(value); } }
        event _DctPushEvents_MouseMoveEventHandler _DctPushEvents_Event.MouseMove { add { add_MouseMove(value); } remove { remove_MouseMove(value); } }
        event _DctPushEvents_DblClickEventHandler _DctPushEvents_Event.DblClick { add { add_DblClick(value); } remove { remove_DblClick(value); } }
        event _DctPushEvents_ClickEventHandler _DctPushEvents_Event.Click { add { add_Click(value); } remove { remove_Click(value); } }

        /// <summary>
        /// Unadvises every helper still connected and releases the connection point, under the same
        /// lock as add and remove; if no connection is open it does nothing.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (null != m_ConnectionPoint)
                {
                    // The list is non-null whenever m_ConnectionPoint is, since Init sets both and
                    // the last remove clears both.
                    foreach (_DctPushEvents_SinkHelper helper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public _DctPushEvents_EventProvider(Object pParent)
        {
            // pParent is the control's object; casting it to the connection point container
            // queries the COM object and throws InvalidCastException if it lacks that interface.
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)pParent;
        }
        public void Dispose()
        {
            // Runs the same teardown as Finalize, then tells the garbage collector not to finalize
            // this object.
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
