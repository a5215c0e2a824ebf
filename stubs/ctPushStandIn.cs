// Stand-in for the ctPush ActiveX control (ctPush.ocx), which needs Windows COM and is not on these machines.
// It is not the control: it has no window and no licence. It keeps the sinks advised on its one connection
// point and raises on them what it is told (DoClick raises Click, Fire any event), and its events do the
// runtime's part of joining a caller's handlers to the _DctPushEvents_EventProvider of this control.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PushLib.Stubs
{
    public sealed class ctPushStandIn : ctPush, UCOMIConnectionPointContainer, IDisposable
    {
        private readonly ConnectionPoint m_ConnectionPoint = new ConnectionPoint();
        private _DctPushEvents_Event m_EventProvider;

        public void DoClick()
        {
            Fire(sink => sink.Click());
        }
        public void AboutBox()
        {
            Console.WriteLine("ctPush push button (stand-in for ctPush.ocx)");
        }

        // The user's keyboard and mouse: calls one _DctPushEvents member on every advised sink, in the order advised.
        public void Fire(Action<_DctPushEvents> raise)
        {
            foreach (_DctPushEvents sink in new List<object>(m_ConnectionPoint.m_Sinks.Values))
                raise(sink);
        }

        // The runtime creates the provider that the ComEventInterface attribute names, with the control as its parent.
        private _DctPushEvents_Event EventProvider
        {
            get
            {
                if (null == m_EventProvider)
                {
                    ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_DctPushEvents_Event), typeof(ComEventInterfaceAttribute));
                    m_EventProvider = (_DctPushEvents_Event)Activator.CreateInstance(events.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
                }
                return m_EventProvider;
            }
        }

        public event _DctPushEvents_KeyUpEventHandler KeyUp { add { EventProvider.KeyUp += value; } remove { EventProvider.KeyUp -= value; } }
        public event _DctPushEvents_KeyPressEventHandler KeyPress { add { EventProvider.KeyPress += value; } remove { EventProvider.KeyPress -= value; } }
        public event _DctPushEvents_KeyDownEventHandler KeyDown { add { EventProvider.KeyDown += value; } remove { EventProvider.KeyDown -= value; } }
        public event _DctPushEvents_MouseUpEventHandler MouseUp { add { EventProvider.MouseUp += value; } remove { EventProvider.MouseUp -= value; } }
        public event _DctPushEvents_MouseDownEventHandler MouseDown { add { EventProvider.MouseDown += value; } remove { EventProvider.MouseDown -= value; } }
        public event _DctPushEvents_MouseMoveEventHandler MouseMove { add { EventProvider.MouseMove += value; } remove { EventProvider.MouseMove -= value; } }
        public event _DctPushEvents_DblClickEventHandler DblClick { add { EventProvider.DblClick += value; } remove { EventProvider.DblClick -= value; } }
        public event _DctPushEvents_ClickEventHandler Click { add { EventProvider.Click += value; } remove { EventProvider.Click -= value; } }

        // Releasing the control: the runtime disposes its event provider.
        public void Dispose()
        {
            if (null != m_EventProvider)
                ((IDisposable)m_EventProvider).Dispose();
            m_EventProvider = null;
        }

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            ppCP = null;
            if (riid == typeof(_DctPushEvents).GUID)
            {
                // Handed out as a COM object, as the control's is, so that the provider can release it.
                IntPtr unknown = Marshal.GetIUnknownForObject(m_ConnectionPoint);
                ppCP = (UCOMIConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, typeof(ConnectionPointObject));
                Marshal.Release(unknown);
            }
        }
        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        [ComImport, Guid("BE6F5E41-663E-4334-949A-A321E479A5D2")]
        private class ConnectionPointObject
        {
        }

        private sealed class ConnectionPoint : UCOMIConnectionPoint
        {
            internal readonly SortedList<int, object> m_Sinks = new SortedList<int, object>();
            private int m_dwLastCookie;

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                // Any object is accepted here. A COM connection point queries the sink for the
                // event interface and refuses a sink without it.
                pdwCookie = ++m_dwLastCookie;
                m_Sinks.Add(pdwCookie, pUnkSink);
            }
            public void Unadvise(int dwCookie)
            {
                // An unknown cookie is silently ignored here, where a COM connection point fails
                // with CONNECT_E_NOCONNECTION.
                m_Sinks.Remove(dwCookie);
            }
            public void GetConnectionInterface(out Guid pIID)
            {
                // Throws here, while a COM connection point returns the IID of its event
                // interface.
                throw new NotImplementedException();
            }
            public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
            {
                throw new NotImplementedException();
            }
            public void EnumConnections(out UCOMIEnumConnections ppEnum)
            {
                throw new NotImplementedException();
            }
        }
    }
}
