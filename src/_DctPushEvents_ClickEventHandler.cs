/*
 * Handler type for Click, called with no arguments by the sink helper.
 */
using System.Runtime.InteropServices;
namespace PushLib
{
    [ComVisible(false)]
    public delegate void _DctPushEvents_ClickEventHandler();
}
