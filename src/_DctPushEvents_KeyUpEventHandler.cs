/*
 * Handler for KeyUp; a value written to KeyCode goes back to the sender.
 */
using System.Runtime.InteropServices;
namespace PushLib
{
    [ComVisible(false)]
    public delegate void _DctPushEvents_KeyUpEventHandler([In, Out] ref short KeyCode, [In] short Shift);
}
