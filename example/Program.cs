using System;
using PushLib;
using PushLib.Stubs;

// Joins handlers to a ctPush button, clicks it from code, shows its about box, delivers a keystroke and a
// mouse click, then removes the handlers and delivers them again. On Windows `new ctPush()` creates the
// real control; here the stand-in in stubs/ takes its place.
class Program
{
    static void Main()
    {
        ctPushStandIn control = new ctPushStandIn();
        ctPush push = control;

        _DctPushEvents_ClickEventHandler onClick = () => Console.WriteLine("Click");
        _DctPushEvents_KeyPressEventHandler onKeyPress = (ref short KeyAscii) =>
        {
            Console.WriteLine("KeyPress: KeyAscii {0} ('{1}'), handed back upper-cased", KeyAscii, (char)KeyAscii);
            // KeyAscii is passed by ref, so the upper-cased value reaches the code that raised
            // KeyPress. The first Deliver prints 65 ('A') back; after removal it prints 97 ('a').
            KeyAscii = (short)char.ToUpper((char)KeyAscii);
        };
        _DctPushEvents_MouseDownEventHandler onMouseDown = (Button, Shift, X, Y) =>
            Console.WriteLine("MouseDown: Button {0}, Shift {1}, X {2}, Y {3}", Button, Shift, X, Y);
        push.Click += onClick;
        push.KeyPress += onKeyPress;
        push.MouseDown += onMouseDown;

        push.DoClick();
        push.AboutBox();
        Deliver(control);

        push.Click -= onClick;
        push.KeyPress -= onKeyPress;
        push.MouseDown -= onMouseDown;
        Console.WriteLine("Handlers removed");
        // With every handler removed, this DoClick and the second Deliver print only Deliver's own
        // line.
        push.DoClick();
        Deliver(control);
        control.Dispose();
    }

    static void Deliver(ctPushStandIn control)
    {
        short keyAscii = (short)'a';
        // The lambda captures keyAscii, so a handler's change through ref lands in this local.
        control.Fire(sink => sink.KeyPress(ref keyAscii));
        Console.WriteLine("KeyAscii back at the control: {0} ('{1}')", keyAscii, (char)keyAscii);
        control.Fire(sink => sink.MouseDown(1, 0, 12, 34));
    }
}
