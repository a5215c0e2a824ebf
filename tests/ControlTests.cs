/*
 * Checks that handlers joined through ctPush's events run when the matching _DctPushEvents member
 * is raised on the control's sinks. It also checks that by-ref key arguments carry a handler's
 * change back, and that removing handlers or releasing the control stops delivery. Each test joins
 * handlers, raises events through DoClick or Fire, and compares the strings the handlers appended
 * to m_Received, in the order they ran.
 */
using System;
using System.Collections.Generic;
using PushLib;
using PushLib.Stubs;
using Xunit;

public class ControlTests : IDisposable
{
    /// <summary>
    /// xUnit builds a fresh instance for each test and calls Dispose after it, so every test starts
    /// with a control that has no connections.
    /// </summary>
    private readonly ctPushStandIn m_Control = new ctPushStandIn();
    private readonly List<string> m_Received = new List<string>();

    public void Dispose()
    {
        m_Control.Dispose();
    }

    /// <summary>
    /// Raises each of the eight events once, in a fixed order, so a test can see which of its
    /// handlers are still joined. keyCode goes by ref to both KeyDown and KeyUp, so a KeyDown
    /// handler's change is what KeyUp receives.
    /// </summary>
    private void DeliverAll()
    {
        short keyCode = 13, keyAscii = 97;
        m_Control.DoClick();
        m_Control.Fire(sink => sink.DblClick());
        m_Control.Fire(sink => sink.KeyDown(ref keyCode, 1));
        m_Control.Fire(sink => sink.KeyPress(ref keyAscii));
        m_Control.Fire(sink => sink.KeyUp(ref keyCode, 1));
        m_Control.Fire(sink => sink.MouseDown(1, 0, 10, 20));
        m_Control.Fire(sink => sink.MouseMove(0, 2, 11, 21));
        m_Control.Fire(sink => sink.MouseUp(1, 0, 12, 22));
    }

    [Fact]
    public void DoClickRunsEachClickHandlerOnce()
    {
        ctPush push = m_Control;
        push.Click += () => m_Received.Add("first");
        push.Click += () => m_Received.Add("second");

        push.DoClick();

        // Two handlers on one event each run once, in the order they were added.
        Assert.Equal(new[] { "first", "second" }, m_Received);
    }

    [Fact]
    public void KeyHandlersGetTheKeyAndHandBackTheirChange()
    {
        ctPush push = m_Control;
        push.KeyDown += (ref short KeyCode, short Shift) => { m_Received.Add("KeyDown " + KeyCode + " " + Shift); KeyCode = 0; };
        push.KeyPress += (ref short KeyAscii) => { m_Received.Add("KeyPress " + KeyAscii); KeyAscii -= 32; };
        push.KeyUp += (ref short KeyCode, short Shift) => { m_Received.Add("KeyUp " + KeyCode + " " + Shift); KeyCode = 40; };

        short keyDown = 13, keyAscii = 97, keyUp = 38;
        m_Control.Fire(sink => sink.KeyDown(ref keyDown, 1));
        m_Control.Fire(sink => sink.KeyPress(ref keyAscii));
        m_Control.Fire(sink => sink.KeyUp(ref keyUp, 2));

        Assert.Equal(new[] { "KeyDown 13 1", "KeyPress 97", "KeyUp 38 2" }, m_Received);
        // Each handler's write comes back through ref: KeyDown turns 13 into 0, KeyPress turns 97
        // into 97 - 32 = 65, and KeyUp turns 38 into 40.
        Assert.Equal(new short[] { 0, 65, 40 }, new[] { keyDown, keyAscii, keyUp });
    }

    [Fact]
    public void MouseHandlersGetButtonShiftAndPosition()
    {
        ctPush push = m_Control;
        push.MouseDown += (Button, Shift, X, Y) => m_Received.Add("MouseDown " + Button + " " + Shift + " " + X + " " + Y);
        push.MouseMove += (Button, Shift, X, Y) => m_Received.Add("MouseMove " + Button + " " + Shift + " " + X + " " + Y);
        push.MouseUp += (Button, Shift, X, Y) => m_Received.Add("MouseUp " + Button + " " + Shift + " " + X + " " + Y);
        push.DblClick += () => m_Received.Add("DblClick");

        DeliverAll();

        // DeliverAll raises Click and the key events too, but only these four events have handlers
        // here.
        Assert.Equal(new[] { "DblClick", "MouseDown 1 0 10 20", "MouseMove 0 2 11 21", "MouseUp 1 0 12 22" }, m_Received);
    }

    [Fact]
    public void RemovedHandlerNoLongerRunsAndTheLastRemovedConnectsAnewOnAdd()
    {
        ctPush push = m_Control;
        _DctPushEvents_ClickEventHandler removed = () => m_Received.Add("removed");
        _DctPushEvents_ClickEventHandler kept = () => m_Received.Add("kept");
        _DctPushEvents_DblClickEventHandler dblClick = () => m_Received.Add("DblClick");
        // Removing a handler that was never added must go through without error.
        push.Click -= removed;
        push.Click += removed;
        push.DblClick += dblClick;
        push.Click += kept;

        push.Click -= removed;
        DeliverAll();
        Assert.Equal(new[] { "kept", "DblClick" }, m_Received);

        push.Click -= kept;
        push.DblClick -= dblClick;
        // The second removal finds no DblClick handler left and is expected to change nothing.
        push.DblClick -= dblClick;
        m_Received.Clear();
        DeliverAll();
        Assert.Empty(m_Received);

        // After every handler has been removed, a handler added again must still be delivered.
        push.Click += removed;
        DeliverAll();
        Assert.Equal(new[] { "removed" }, m_Received);
    }

    [Fact]
    public void RemovingTakesOneConnectionOfThatHandlerOnly()
    {
        ctPush push = m_Control;
        _DctPushEvents_ClickEventHandler twice = () => m_Received.Add("twice");
        push.Click += twice;
        push.Click += twice;

        push.Click -= twice;
        // A new lambda is a different delegate and matches nothing, so of the two connections of
        // twice only one is taken.
        push.Click -= () => m_Received.Add("never added");
        push.DoClick();

        Assert.Equal(new[] { "twice" }, m_Received);
    }

    [Fact]
    public void ReleasingTheControlUndoesEveryConnection()
    {
        ctPush push = m_Control;
        push.Click += () => m_Received.Add("Click");
        push.DblClick += () => m_Received.Add("DblClick");
        push.KeyDown += (ref short KeyCode, short Shift) => m_Received.Add("KeyDown");
        push.KeyPress += (ref short KeyAscii) => m_Received.Add("KeyPress");
        push.KeyUp += (ref short KeyCode, short Shift) => m_Received.Add("KeyUp");
        push.MouseDown += (Button, Shift, X, Y) => m_Received.Add("MouseDown");
        push.MouseMove += (Button, Shift, X, Y) => m_Received.Add("MouseMove");
        push.MouseUp += (Button, Shift, X, Y) => m_Received.Add("MouseUp");

        // Releasing the control while every handler is still joined must stop all of them, with
        // none removed first.
        m_Control.Dispose();
        DeliverAll();

        Assert.Empty(m_Received);
    }

    [Fact]
    public void ReleasingAControlWithNoConnectionLeftGoesThrough()
    {
        ctPush push = m_Control;
        _DctPushEvents_ClickEventHandler click = () => m_Received.Add("Click");
        push.Click += click;
        push.Click -= click;

        m_Control.Dispose();
    }
}
