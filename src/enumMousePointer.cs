/*
 * Lists mouse pointer shapes as values 0 to 16, plus mpCustom standing alone at 99.
 */
namespace PushLib
{
    public enum enumMousePointer
    {
        mpDefault = 0,
        mpArrow = 1,
        mpCross = 2,
        mpIBeam = 3,
        mpIcon = 4,
        mpSize = 5,
        mpSizeNESW = 6,
        mpSize_NS = 7,
        mpSize_NW_SE = 8,
        mpSize_WE = 9,
        mpUp_Arrow = 10,
        mpHourglass = 11,
        mpNo_Drop = 12,
        mpApp_Starting = 13,
        mpQuestion = 14,
        mpSize_All = 15,
        mpFinger = 16,
        /// <summary>
        /// No member uses 17 to 98.
        /// </summary>
        mpCustom = 99,
    }
}
