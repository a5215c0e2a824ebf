/*
 * Declares the COM types through which .NET code calls a control and receives its events. _DctPush
 * is the dispatch interface with DoClick and AboutBox, _DctPushEvents is the outgoing interface
 * the control calls on connected sinks, and ctPushClass is the creatable class behind both.
 * Because ctPush carries the CoClass attribute, code can write new ctPush() to create a
 * ctPushClass. Adding a handler to an event of _DctPushEvents_Event is routed by ComEventInterface
 * to _DctPushEvents_EventProvider, which connects a sink to the control.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
namespace PushLib
{
    /// <summary>
    /// Hidden in the type library and dispatch-only, so each call goes through IDispatch by its
    /// DispId rather than by its position in the interface, and the DispIds must stay as declared.
    /// </summary>
    [ComImport, Guid("C13C00E5-D4F8-11D4-A85D-0080C8DFC881"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DctPush
    {
        [DispId(-551)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DoClick();
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
    }

    /// <summary>
    /// The control calls these methods on every sink advised on its connection point;
    /// _DctPushEvents_SinkHelper implements this interface to be such a sink.
    /// </summary>
    [ComImport, Guid("C13C00E6-D4F8-11D4-A85D-0080C8DFC881"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DctPushEvents
    {
        /// <summary>
        /// KeyCode is passed by reference, so a value written by a sink goes back to the control
        /// that fired the event, while Shift is input only.
        /// </summary>
        [DispId(-604)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void KeyUp(ref short KeyCode, short Shift);
        [DispId(-603)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void KeyPress(ref short KeyAscii);
        [DispId(-602)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void KeyDown(ref short KeyCode, short Shift);
        [DispId(-607)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(-605)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(-606)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(-601)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DblClick();
        [DispId(-600)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Click();
    }

    /// <summary>
    /// FCanCreate and FLicensed mark the class creatable and licensed; ComSourceInterfaces, ended
    /// by two null characters, names _DctPushEvents as its event source.
    /// </summary>
    [ComImport, Guid("C13C00E7-D4F8-11D4-A85D-0080C8DFC881"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("PushLib._DctPushEvents\0\0")]
    public class ctPushClass : _DctPush, // Interfaces:
        ctPush,
        _DctPushEvents_Event // The event interface
    {
        /// <summary>
        /// Members declared extern have no body here; for a ComImport class the runtime forwards
        /// each call to the underlying COM object.
        /// </summary>
        [DispId(-551)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void DoClick();
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
        /// <summary>
        /// The runtime implements these events through _DctPushEvents_Event, so adding a handler
        /// ends in the event provider's add_ method.
        /// </summary>
        public virtual extern event _DctPushEvents_KeyUpEventHandler KeyUp;
        public virtual extern event _DctPushEvents_KeyPressEventHandler KeyPress;
        public virtual extern event _DctPushEvents_KeyDownEventHandler KeyDown;
        public virtual extern event _DctPushEvents_MouseUpEventHandler MouseUp;
        public virtual extern event _DctPushEvents_MouseDownEventHandler MouseDown;
        public virtual extern event _DctPushEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event _DctPushEvents_DblClickEventHandler DblClick;
        public virtual extern event _DctPushEvents_ClickEventHandler Click;
    }

    /// <summary>
    /// Shares its GUID with _DctPush, so it stands for the same COM interface while also offering
    /// the events.
    /// </summary>
    [ComImport, Guid("C13C00E5-D4F8-11D4-A85D-0080C8DFC881"), CoClass(typeof(ctPushClass))]
    public interface ctPush : _DctPush, _DctPushEvents_Event
    {
    }

    /// <summary>
    /// ComEventInterface names _DctPushEvents_EventProvider as the type the runtime creates to
    /// serve add and remove on these events.
    /// </summary>
    [ComEventInterface(typeof(_DctPushEvents), typeof(_DctPushEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DctPushEvents_Event
    {
        event _DctPushEvents_KeyUpEventHandler KeyUp;
        event _DctPushEvents_KeyPressEventHandler KeyPress;
        event _DctPushEvents_KeyDownEventHandler KeyDown;
        event _DctPushEvents_MouseUpEventHandler MouseUp;
        event _DctPushEvents_MouseDownEventHandler MouseDown;
        event _DctPushEvents_MouseMoveEventHandler MouseMove;
        event _DctPushEvents_DblClickEventHandler DblClick;
        event _DctPushEvents_ClickEventHandler Click;
    }
}
