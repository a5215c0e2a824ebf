/*
 * Names four multi-line settings, none, left, right and center, as 0 to 3.
 */
namespace PushLib
{
    public enum enumMultiLine
    {
        MultiNone = 0,
        MultiLeft = 1,
        MultiRight = 2,
        MultiCenter = 3,
    }
}
