/*
 * Handler for MouseMove, given button, shift state and X and Y in pixels, all input only.
 */
using System.Runtime.InteropServices;
namespace PushLib
{
    [ComVisible(false)]
    public delegate void _DctPushEvents_MouseMoveEventHandler([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
}
