/*
 * Names five picture positions, none, top, bottom, left and right, as 0 to 4.
 */
namespace PushLib
{
    public enum enumPicPosn
    {
        PicNone = 0,
        PicTop = 1,
        PicBottom = 2,
        PicLeft = 3,
        PicRight = 4,
    }
}
